using UnityEngine;

/// <summary>
/// Only offers a destroy method.
/// </summary>
public class Cloud : MonoBehaviour {
  
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }
    

    /// <summary>
    /// Any exception thrown while destroying is ignored.
    /// </summary>
    public void destroy()
    {
        try
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }
        catch (System.Exception)
        {
        }
    }
}

/*
 * Removes its object once the shared game-over flag is seen or when destroyLine is called; each
 * removal runs inside a try block that discards any exception.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if (Constant.gameOver)
        {
            try
            {
                Destroy(gameObject);
            }
            catch (System.Exception)
            {

            }
        }
    }

    public void destroyLine()
    {
        try
        {
            Destroy(gameObject);
        }
        catch (System.Exception)
        {

        }

    }
}

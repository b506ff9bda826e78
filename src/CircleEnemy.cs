using UnityEngine;

/// <summary>
/// Spins every frame in a direction picked at random, stopping when the game is over.
/// </summary>
public class CircleEnemy : MonoBehaviour {
    public float rotationSpeed;
    public bool isClockWise = true;
    // Use this for initialization
    void Start () {
        isClockWise = UnityEngine.Random.Range(0, 100) < 50 ? true : false;
    }

    // Update is called once per frame
    void Update () {

        if (!Constant.gameOver)
        {
            Vector3 vr = new Vector3(transform.rotation.eulerAngles.x,
                transform.rotation.eulerAngles.y,
                transform.rotation.eulerAngles.z + (isClockWise ? 1 : -1) * rotationSpeed);//use this vector to rotate.
            transform.rotation = Quaternion.Euler(vr);  //rotating the block to vr angle.
        }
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

    void OnTriggerEnter2D(Collider2D collision)
    {
        
    }
}

using UnityEngine;


/// <summary>
/// Moves upward and gives a point when it hits a Prop.
/// </summary>
public class Fire : MonoBehaviour
{
    public float speed = 800; // the speed of the fire when move towards up.
    public float MaxY = 500;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Constant.gameInPauseState)
        {
            // Nothing moves while the game is paused.
            transform.Translate(Vector3.up * Time.deltaTime * 0);
        }
        else
        {
            transform.Translate(Vector3.up * Time.deltaTime * speed);
            if (transform.position.y > MaxY)
            {
                Destroy(gameObject);
            }
        }
    }


    /// <summary>
    /// This is the 3D trigger callback, so it runs only for 3D colliders.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        Prop player = collider.gameObject.GetComponent<Prop>();
        if (player != null)
        {
            Constant.score++;
            // Finding by name requires a HUD object named "HUD" in the scene.
            GameObject.Find("HUD").gameObject.GetComponent<HUD>().addScore(Constant.score);    //adding score and also checkig whether the score is grater or not 
            Destroy(gameObject);
        }
    }
}

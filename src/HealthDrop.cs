using UnityEngine;


/// <summary>
/// Falls downward and is removed when it hits a GamePlayer.
/// </summary>
public class HealthDrop : MonoBehaviour
{
    public float speed = 800; // speed of the drop when move towards buttom.
    /// <summary>
    /// Unlike Fire, MaxY here is already negative and is compared directly.
    /// </summary>
    public float MaxY = -500; 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Constant.gameInPauseState)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 0);
        }
        else
        {
            transform.Translate(Vector3.down * Time.deltaTime * speed);     //moving in down direction.
            if (transform.position.y < MaxY)
            {
                Destroy(gameObject);
            }
        }
    }


    void OnTriggerEnter(Collider collider)
    {
        GamePlayer player = collider.gameObject.GetComponent<GamePlayer>();
        if (player != null)
        {
            this.gameObject.transform.collider.enabled = false; //  removing collider
            Destroy(gameObject);

        }
    }
}

using UnityEngine;

/// <summary>
/// Moves downward and is removed when it hits a GamePlayer.
/// </summary>
public class FireEnemy : MonoBehaviour {
    public float speed = 800; // the speed of the fire when move towards buttom.
    public float MaxY = 500;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Constant.gameInPauseState)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 0);
        }
        else
        {
            transform.Translate(Vector3.down * Time.deltaTime * speed);
            // Destroyed once it passes y = -500, the negative of MaxY.
            if (transform.position.y < -MaxY)
            {
                Destroy(gameObject);  //destroy the fire once the the firr goes out of 500 in bottom.
            }
        }
	}


    void OnTriggerEnter(Collider collider)
    {

        GamePlayer player = collider.gameObject.GetComponent<GamePlayer>();
        if (player != null)
        {
            // The collider is turned off at once because Destroy only takes effect at the end of
            // the frame.
            this.gameObject.collider.enabled = false;   // stop the collider after colliding with the player to avoid multiple collide of single fire.
            Destroy(gameObject);  //destroy the gameObject when it collides with the player.
        }
    }
}

using UnityEngine;

/// <summary>
/// Background star that scrolls down and is destroyed once below -MaxY.
/// </summary>
public class Star : MonoBehaviour {
	public float speed = 800;
	public float MaxY = 500;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While paused the star stays still and is never destroyed.
		if (Constant.gameInPauseState) {
			transform.Translate (Vector3.up * Time.deltaTime * 0);
		} else {
			transform.Translate (Vector3.down * Time.deltaTime * speed);
			
			if (transform.position.y < -MaxY) {
				Destroy (gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{

	}
}

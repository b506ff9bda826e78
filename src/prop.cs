/*
 * Moves a spike block down at its speed and stops it once it passes MaxY or lands on another block
 * or the bottom line. It picks its sprite from the score at creation and plays a short touch
 * animation on landing. A moving block that enters this one's trigger is snapped 55 units above it
 * and stopped.
 */
using UnityEngine;
using System.Collections;

public class Prop : MonoBehaviour
{

	public float speed;
	public float MaxY;
	string[] BOXES = new string[5]{"spikes","spikes1","spikes-2","spike-3","spike-4"};
	public Color[] COLORS;

	public GameObject touchAnimation;
	public bool isAnimPlayed = false;

	// Use this for initialization
	void Start ()
	{
		
		touchAnimation.gameObject.SetActive (false);

		int randomBox = Random.Range (0, 5);
		
		// Higher bands are checked first, so a score of 150 gets BOXES[1]. A score of zero or less
		// keeps the current sprite.
		if (Constant.score > 180) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [0]);
		} else if (Constant.score > 140) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [1]);

		} else if (Constant.score > 100) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [2]);

		} else if (Constant.score > 60) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [3]);

		} else if (Constant.score > 20) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [4]);

		} else if (Constant.score > 0) {
			transform.GetComponent<tk2dSprite> ().SetSprite (BOXES [0]);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!Constant.isPausedVar) {
			if (Constant.gameInPauseState) {
				transform.Translate (Vector3.down * Time.deltaTime * 0);
			} else {
				transform.Translate (Vector3.down * Time.deltaTime * speed);
				if (transform.position.y < MaxY) {
					speed = 0;
				}
			}
		}
		// This check sits outside the pause checks, so a block below -500 is destroyed even while
		// paused.
		if (transform.position.y < -500f) {
			Destroy (gameObject);
		}
	}
	
	/// <summary>
	/// Adds twice the score, capped at 600. For example, 300 with a score of 200 gives 700, clamped
	/// to 600.
	/// </summary>
	public void setSpeed (int score)
	{
		speed += score * 2;
		
		if (speed > 600f) {
			speed = 600f;
		}
	}

	void OnTriggerEnter2D (Collider2D collision)
	{
		Prop prop = collision.gameObject.GetComponent<Prop> ();
		if (prop != null) {
			if(prop.speed != 0){
				prop.gameObject.transform.position = new Vector3(prop.transform.position.x, transform.position.y + 55, prop.transform.position.z);
			}
			prop.speed = 0;
			prop.TouchAnim ();
			prop.isAnimPlayed = true;

		}

		BottomLine bottomLine = collision.gameObject.GetComponent<BottomLine> ();
		if (bottomLine != null) {
			speed = 0;
			transform.position = new Vector3(transform.position.x, bottomLine.gameObject.transform.position.y, transform.position.z);
			TouchAnim ();
			isAnimPlayed = true;
		}
	}

	void TouchAnim ()
	{
		StartCoroutine (playTouchAnimation ());
	}

	/// <summary>
	/// Callers set isAnimPlayed right after starting this coroutine. The check runs before the
	/// first yield, so the first call still sees false.
	/// </summary>
	IEnumerator playTouchAnimation ()
	{
		if (!isAnimPlayed) {
			touchAnimation.gameObject.SetActive (true);
			tk2dSpriteAnimator tk2dsa = touchAnimation.GetComponent<tk2dSpriteAnimator> ();
			tk2dsa.Play ();
			yield return new WaitForSeconds (0.3f);
			touchAnimation.gameObject.SetActive (false);
			Debug.Log ("playTouchAnimation After SetActive (false)");
		}
	}
}

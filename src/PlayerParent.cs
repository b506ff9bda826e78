/*
 * Drives the player: a 2D rigidbody launched upward by StartGame, caught on the nearest gear by
 * OnTap, carried round as the gear's child, and pushed off along its facing direction by
 * onRelease. While isGameStart is true, each frame places the camera a shrinking distance above
 * the player. Trigger contacts decide the outcome: an object tagged Collider or a gear ends the
 * run through GameOverScreen, score colliders add a point, and background pieces ask SpawnManager
 * for more background. The shared Constant.gameOver flag makes the end sequence, counters and
 * game-over screen run once per run.
 */
using UnityEngine;
using System.Collections;

public class PlayerParent : MonoBehaviour
{
	public tk2dCamera tk2dcamera;
	public GameplayController gameplayController;
	public SpawnManager spawnManager;
	public GameObject lineLeft;
	public BodyParts leftArm, rightArm, leftLeg, face, rightLeg;
	SoundManager soundManager;
	
	public bool isGameStart;
	bool reachedUp;
	/// <summary>
	/// Push used on release. The first launch uses 1.5 times this value, so 1000 gives 1500.
	/// </summary>
	public float forceUp;
	/// <summary>
	/// isTaped is true while the player is attached to a gear; it blocks a second catch and makes
	/// Collider-tagged contacts harmless. isdelay stores the delayed argument of GameOverScreen for
	/// over().
	/// </summary>
	bool isTaped, isdelay;
	float MaxScaleX = 1;

	/// <summary>
	/// The camera loses this amount per frame while it is more than 100 above the player. With 250
	/// and 5 it takes 30 frames and ends at exactly 100; a step of 7 stops at 96.
	/// </summary>
	public float cameraToPlayerDistanceDecreaseValue = 5;
	public float cameraToPlayerDistance = 250;

	// Use this for initialization
	void Start ()
	{
		soundManager = GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<SoundManager> ();
		// Kinematic until StartGame, so gravity cannot move the player before the run begins.
		rigidbody2D.isKinematic = true;
	}
	/// <summary>
	/// Each short wait lasts at least one frame, so the part resets are spread over successive
	/// frames.
	/// </summary>
	IEnumerator setBodyPartsDefault ()
	{
		yield return new WaitForSeconds (.001f);
		face.setDefault ();
		leftArm.setDefault ();
		rightArm.setDefault ();
		yield return new WaitForSeconds (.001f);
		leftLeg.setDefault ();
		rightLeg.setDefault ();
		yield return new WaitForSeconds (.001f);
	}

	public void StartGame ()
	{
		Debugger.d ("PlayerParent StartGame");
		Constant.isPlayerOnBuilding = true;
		rigidbody2D.isKinematic = false;
		isGameStart = true;
		soundManager.FirstTapSound ();
		initialmoveUp ();
	}

	void Update ()
	{
		moveCamera ();
	}

	void moveCamera ()
	{
		if (isGameStart) {
			cameraToPlayerDistanceDecrease ();

			tk2dcamera.transform.position = new Vector3 (transform.position.x, transform.position.y + cameraToPlayerDistance, -30);
		}
	}

	void cameraToPlayerDistanceDecrease ()
	{
		if (cameraToPlayerDistance > 100) {
			cameraToPlayerDistance -= cameraToPlayerDistanceDecreaseValue;
		}
	}

	void initialmoveUp ()
	{
		rigidbody2D.AddForce (transform.up * (forceUp + forceUp / 2));
	}

	void OnTriggerEnter2D (Collider2D collision)
	{
		if (!Constant.gameOver) {
			// This local shadows the component's own transform, which is why the player is reached
			// below as this.transform.
			Transform transform = collision.gameObject.GetComponent<Transform> ();
			if (transform != null) {
				// The collider is disabled first so it cannot fire again. The large upward force
				// throws the body up before overBySideColliders brakes it.
				if (transform.tag == "Collider" && !isTaped) {
					collision.enabled = false;
					rigidbody2D.AddForce (this.transform.up * 500000);
					GameOverScreen (true);
				}
			}

			CircleEnemy circleEnemy = collision.gameObject.GetComponent<CircleEnemy> ();
			if (circleEnemy != null) {
				if (circleEnemy.tag == "Gear") {
					soundManager.PlayerHitToWheel ();
					GameOverScreen (false);
				}
			}
			ParallexBG propBase = collision.gameObject.GetComponent<ParallexBG> ();
			if (propBase != null) {
				// Any background piece except the one tagged BOTTOMLIMMIT makes SpawnManager add
				// another.
				if (propBase.tag != "BOTTOMLIMMIT") {
					spawnManager.addBG ();
				}
			}
			GearCollider gc = collision.gameObject.GetComponent<GearCollider> ();
			if (gc != null) {
				if (gc.tag == "ScoreCollider") {
					if (!Constant.gameOver) {
						// The score collider is disabled before the increment, so each one counts
						// once.
						gc.GetComponent<Collider2D> ().enabled = false;
						Constant.score++;
						GameObject.Find ("HUD").gameObject.GetComponent<HUD> ().addScore (Constant.score);
						Utils.updateGearsValues ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Passing true selects the side-collider path, which keeps physics running. Passing false
	/// stops camera follow and plays the scripted fall. Only the first call of a run passes the
	/// gameOver check.
	/// </summary>
	public void GameOverScreen (bool delayed)
	{
		Constant.isPlayerOnBuilding = false;
		Debugger.d ("time on building = " + Constant.TIME_ON_BUILDING);
		if (!Constant.gameOver) {

			AchievementController.A_NO_OF_TIME_SESSION_VALUE++;
			// The level-fail count is saved through PreferencesManager, so it keeps growing across
			// runs.
			PreferencesManager.setAchievementProgress (Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, PreferencesManager.getAchievementProgress (Constant.NO_OF_TIMES_LEVEL_FAIL_KEY) + 1);

			isdelay = delayed;
			Constant.gameOver = true;
			
			PlayerDieSound ();
			if (!delayed) {
				// Stops moveCamera so it does not overwrite the camera tween in over().
				isGameStart = false;
				StartCoroutine (over ());
			} else {
				
				StartCoroutine (overBySideColliders ());
			}
		}
	}
	
	void PlayerDieSound ()
	{
		soundManager.PlayerDieSound ();
	}
	
	/// <summary>
	/// Freezes physics, detaches from any gear and levels the rotation. It then tweens the camera
	/// down 600 and the player down 700 over 1.2 s, and moves the player a further 900 from
	/// wherever it is at 0.9 s. The game-over screen appears about 1.9 s after the first wait.
	/// </summary>
	IEnumerator over ()
	{
		if (isdelay) {
			yield return new WaitForSeconds (0.5f);
		}
		rigidbody2D.isKinematic = true;
		transform.SetParent (null);
		setLineInactive ();
		iTween.RotateTo (gameObject, new Vector3 (0, 0, 0), 0.1f);
		yield return new WaitForSeconds (0.5f);
		
		iTween.MoveTo (tk2dcamera.gameObject, iTween.Hash ("position", new Vector3 (transform.position.x, transform.position.y - 600,
		                                                                            -30), "time", 1.2f, "islocal", true, "easetype",
		                                                   iTween.EaseType.easeInOutQuad));
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (transform.position.x, transform.position.y - 700, transform.position.z), "time", 1.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
		
		
		yield return new WaitForSeconds (0.9f);
		iTween.MoveTo (gameObject, new Vector3 (transform.position.x, transform.position.y - 900, transform.position.z), 2);
		
		yield return new WaitForSeconds (0.5f);

		gameplayController.activateGameOver ();

		soundManager.OverSound ();
	}

	/// <summary>
	/// After 1 s, every 0.01 s it cuts upward velocity by 20 until it is no longer positive. For
	/// example, 95 needs five cuts, ending at -5. It then zeroes velocity and sets mass and gravity
	/// scale to 100 to drop fast. Camera follow stops after 0.2 s, and FallDown runs 0.2 s later.
	/// </summary>
	IEnumerator overBySideColliders ()
	{
		transform.SetParent (null);
		setLineInactive ();
		yield return new WaitForSeconds (1f);
		while (true) {
			yield return new WaitForSeconds (.01f);
			Vector3 newVelocity = rigidbody2D.velocity;
			if (newVelocity.y > 0) {
				newVelocity.y -= 20;
				rigidbody2D.velocity = newVelocity;
			} else {
				newVelocity.y = 0;
				newVelocity.x = 0;
				rigidbody2D.velocity = newVelocity;
				yield return new WaitForSeconds (.001f);
				rigidbody2D.mass = 100;
				rigidbody2D.gravityScale = 100;
				yield return new WaitForSeconds (.2f);
				isGameStart = false;
				yield return new WaitForSeconds (.2f);
				FallDown ();
				break;
			}
		}
	}
	
	void FallDown ()
	{
		gameplayController.activateGameOver ();
		soundManager.OverSound ();
	}

	float distance (Vector3 v1, Vector3 v2)
	{
		float dis = Vector3.Distance (v1, v2);
		return Mathf.Abs (dis);
	}
	/// <summary>
	/// Picks the nearest Gear-tagged collider within radius 300 that is more than 50 units away,
	/// then waits to the end of the frame. If the run is live and the player is free, it attaches:
	/// physics off, gear speed set from the distance, player parented and turned, and the line
	/// grown over ten steps.
	/// </summary>
	public IEnumerator OnTap ()
	{

		Vector3 v3 = new Vector3 (transform.position.x, transform.position.y, transform.position.z);

		// Larger than any distance found in the search; if no gear qualifies, gear stays null and
		// nothing happens.
		float oldDistace = 99999;
		Collider2D[] gears = Physics2D.OverlapCircleAll (new Vector2 (transform.position.x, transform.position.y), 300f);
		Collider2D gear = null;
		for (int i = 0; gears != null && i < gears.Length; i++) {
			if (gears != null && gears [i].gameObject.tag == "Gear") {
				float newDistance = distance (gears [i].transform.position, transform.position);
				if (newDistance < oldDistace && newDistance > 50f) {
					oldDistace = newDistance;
					gear = gears [i];
				}
				
			}
		}
		
		yield return new WaitForEndOfFrame ();
		if (gear != null && !Constant.gameOver && !isTaped) {
			
			soundManager.CircleMoveSoundStart ();
			soundManager.catchHookSoundStart ();


			setBodyPartsDefault ();
			Constant.isTaped = true;
			rigidbody2D.isKinematic = true;
			isTaped = true;
			StartCoroutine (setBodyPartsDefault ());
			
			CircleEnemy circleEnemy = gear.gameObject.GetComponent<CircleEnemy> ();
			// oldDistace now holds the chosen gear's distance.
			circleEnemy.rotationSpeed = gearSpeed (oldDistace);
			
			transform.parent = gear.gameObject.transform;
			
			
			Vector3 diff = gear.transform.position - transform.position;
			diff.Normalize ();

			float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;

			// Uses isClockWise as it stands before the lines below reassign it. For example, a
			// gear straight to the right (rot_z 0) that is not clockwise gives 0 - 90 + 90 = 0.
			transform.rotation = Quaternion.Euler (0f, 0f, rot_z - 90 - (circleEnemy.isClockWise ? 90 : -90));
			setLineInactive ();
			
			float xValue = 0;
			
			if (circleEnemy != null) {
				// Negative x in the player's own frame puts the gear on the player's left, which
				// selects clockwise rotation and a negative line scale.
				Vector3 pos = transform.InverseTransformPoint (gear.transform.position);
				if (pos.x < 0) {
					circleEnemy.isClockWise = true;
					lineLeft.SetActive (true);
					
					// The line scale is 0.004 per unit of distance, so 200 gives 0.8. The loop
					// grows it from a tenth to full in ten 0.009 s steps.
					xValue = -oldDistace * 0.004f;
					for (int i = 10; i > 0; i--) {
						lineLeft.transform.localScale = new Vector3 (xValue / i, lineLeft.transform.localScale.y, lineLeft.transform.localScale.z);
						yield return new WaitForSeconds (.009f);
					}
					
				} else {
					circleEnemy.isClockWise = false;
					lineLeft.SetActive (true);
					xValue = oldDistace * 0.004f;
					for (int i = 10; i >= 1; i--) {
						lineLeft.transform.localScale = new Vector3 (xValue / i, lineLeft.transform.localScale.y, lineLeft.transform.localScale.z);
						yield return new WaitForSeconds (.009f);
					}
				}
			}
		}
	}
	
	void setLineInactive ()
	{
		lineLeft.SetActive (false);
	}
	
	
	/// <summary>
	/// When still parented, turns physics back on, detaches, and after 0.03 s pushes along
	/// transform.up, the facing the gear rotation left.
	/// </summary>
	public IEnumerator onRelease ()
	{
		isTaped = false;

		setLineInactive ();

		soundManager.afterCircleMoveSoundStart ();

		if (transform.parent != null) {
			rigidbody2D.isKinematic = false;
			transform.parent = null;
			yield return new WaitForSeconds (.03f);
			rigidbody2D.AddForce (transform.up * forceUp);
		}
		yield return new WaitForSeconds (.01f);
	}
	
	/// <summary>
	/// Closer catches spin faster: base plus 6 below 100, 5 below 200, 4 below 300, 3 below 350, 2
	/// below 450, and 2.5 otherwise. For example, 180 gives base plus 5.
	/// </summary>
	float gearSpeed (float dis)
	{
		float speed = Constant.rotationOfGears + 2.5f;
		
		if (dis < 100f) {
			speed = Constant.rotationOfGears + 6;
		} else if (dis < 200f) {
			speed = Constant.rotationOfGears + 5;
		} else if (dis < 300f) {
			speed = Constant.rotationOfGears + 4;
		} else if (dis < 350f) {
			speed = Constant.rotationOfGears + 3;
		} else if (dis < 450f) {
			speed = Constant.rotationOfGears + 2;
		}
		return speed;
	}
}

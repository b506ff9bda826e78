/*
 * Moves the object along local positions from its start to endPos, taking 15 seconds the first
 * time, then repeatedly snaps it back to startPos's x and y and repeats the move in 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class SampleMovementScript : MonoBehaviour {

	public Transform endPos;
	public Transform startPos;
	public Transform Pos;
	public float  movingTimeIntial =15f;
	void Start () {
		moveObj ();
	}
	
	void moveObj () {
		
		// iTween calls "oncomplete" by method name, so flipAnim must keep that exact name.
		iTween.MoveTo(gameObject, iTween.Hash(
		"position", endPos.localPosition,
		"time", movingTimeIntial,
		"easetype", iTween.EaseType.linear,
		"oncomplete", "flipAnim",
		"islocal", true
		));
	}

	public void flipAnim()
	{
		StartCoroutine (waitAndMove());

	}

	IEnumerator waitAndMove ()
	{
		yield return new WaitForSeconds(0.01f);
		// The object keeps its own z, so only x and y jump back.
		gameObject.transform.localPosition = new Vector3 (startPos.localPosition.x, startPos.localPosition.y,gameObject.transform.localPosition.z);
		movingTimeIntial = 6;

		moveObj ();
	}
}

/*
 * Scrolls a material's main texture horizontally forever in a coroutine, slows it smoothly when
 * stopParallax is called, and restarts at the original SPEED through startParallex.
 */
using UnityEngine;
using System.Collections;

public class ParallexHandler : MonoBehaviour {

	public float SPEED = 0.5f;
	private float startSpeed; // SPEED before any easing stop
	private float yOffset = 0; // neccessary for parallax
	private bool isStopping = false;
	 
	void Start() {
		startSpeed = SPEED;
		StartCoroutine (startMovement ());
	}
	/**
     * Used to stop the parallax from scrolling 
     */
	public void stopParallax() {
		isStopping = true;
	}
	
	public void startParallex() {
		// Stops the running loop first so that two scroll coroutines never run at once.
		stopMovement();
		isStopping = false;
		SPEED = startSpeed;
		StartCoroutine(startMovement());
	}
	
	public void stopMovement() {
		StopAllCoroutines();
	}
	
	IEnumerator startMovement() {
		while (true) {
			yield return new WaitForEndOfFrame();
			if (isStopping) {
				// The speed shrinks by 1% on each pass, so it approaches zero but never reaches
				// it.
				SPEED *= 0.99f;
			}
			yOffset -= (SPEED * Time.deltaTime);
			// Wraps the offset back into (-1, 0] so the float stays small; for example, -1.02
			// becomes -0.02, which shows the same point on a repeating texture.
			if (yOffset < -1) {
				yOffset += 1;
			}
			gameObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2(yOffset,0));
			yield return Constant._sync(this);
		}
	
	}
}

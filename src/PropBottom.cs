/*
 * Disables its own collider when a Prop or BottomLine enters its trigger and then calls
 * updateScore, so later contacts of any kind are ignored.
 */
using UnityEngine;

public class PropBottom : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D collision){
			Prop propBase = collision.gameObject.GetComponent<Prop> ();
			if(propBase != null){
				transform.collider2D.enabled = false;
				updateScore ();
			}

			BottomLine bottomLine = collision.gameObject.GetComponent<BottomLine> ();
			if (bottomLine != null) {
				transform.collider2D.enabled = false;
				updateScore ();
			}
	}
	void OnCollisionEnter2D(Collision2D target){
	}

	void updateScore(){
	}
}

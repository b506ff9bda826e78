/*
 * Rotates the object's z angle to zValue and back in a linear ping-pong loop using iTween.
 * setSpeed and setZ change the duration and target, where the target only takes effect when a
 * rotation is issued again.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

    bool isRotate = false;
    public float time = 1.7f;
    public float zValue = -800;
	// Use this for initialization
	void Start () {
        iTween.RotateTo(gameObject, iTween.Hash(
        "z", zValue,
        "time",time,
        "looptype", iTween.LoopType.pingPong,
        "easetype", iTween.EaseType.linear
        ));
    }
	
	// Update is called once per frame
	void Update () {
        if (isRotate == true) {
            iTween.RotateTo(gameObject, iTween.Hash(
            "z", zValue,
            "time", time,
            "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear
            ));
        }
	}

    public void setSpeed(GameObject obj, float time) {
        // Changes the duration of the tween already on this object; it needs the iTween component
        // that RotateTo adds.
        GetComponent<iTween>().time = time;
    }

    public void setZ(GameObject obj, float z) {
        zValue = z;
    }
}

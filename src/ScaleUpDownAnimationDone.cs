/*
 * Pulses the x and y scale together between 0.9 and 1.1, taking intensity units per second.
 */
using UnityEngine;

public class ScaleUpDownAnimationDone : MonoBehaviour {

    private float scale;
    private float offset = -1;
    public float intensity = 0.5f;

	void Start () {
        scale = transform.localScale.y;
	}

	void Update () {
        // With an intensity of 0.5, each 0.2 sweep takes 0.4 seconds. A starting scale outside the
        // range is clamped on the first frame.
        scale += offset * intensity * Time.deltaTime;
        if (scale > 1.1f) {
            scale = 1.1f;
            offset = -1;
        }else if(scale < 0.9f) {
            scale = 0.9f;
            offset = 1;
        }
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
	}
}

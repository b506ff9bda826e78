/*
 * Saves the part's starting local pose, holds its 2D body at a fixed angle until the shared tap
 * flag is set, and can restore that pose.
 */
using UnityEngine;

public class BodyParts : MonoBehaviour
{
    private Vector3 vPosion;
    private Quaternion vRotation;

    // Use this for initialization
    void Start()
    {
        vPosion = this.transform.localPosition;
        vRotation = this.transform.localRotation;
        this.rigidbody2D.fixedAngle = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Constant.isTaped)
        {
            // Nothing here fixes the angle again, so the body stays free to rotate even after the
            // flag clears.
            this.rigidbody2D.fixedAngle = false;
        }
    }

    public void setDefault()
    {
        Debugger.d("setDefault");
        this.transform.localPosition = vPosion;
        this.transform.localRotation = vRotation;
    }
}

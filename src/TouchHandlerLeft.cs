/*
 * Abstract pointer handler equivalent to TouchHandler but with its own ScreenTouchType, so
 * subclasses of each take different callback signatures. Each LateUpdate reads mouse button 0. A
 * new press calls OnTouchStart. Continued holding checks for a long press and calls OnTouchMoved
 * either every frame or only when the pointer moved, depending on isTouchMovedConstantlyCalled.
 * Release calls OnTouchEnd and clears the press state. cam must be provided before the raycast or
 * conversion helpers are used.
 */
using UnityEngine;

public abstract class TouchHandlerLeft : MonoBehaviour
{
    public enum ScreenTouchType
    {
        TouchNormal, TouchLong
    }
    [SerializeField]
    protected Camera cam = null;

    private bool touchStarted = false;
    private bool touchIsMoving = false;
    private bool touchEnded = false;

    private float touchStartTime = 0.0f;
    private float duration = 0f;

    public bool isTouchMovedConstantlyCalled = false;

    private Vector3 initialMousePos = Vector3.zero;
    private Vector3 currMousePos = Vector3.zero;
    private Vector3 prevMousePos = Vector3.zero;

    private Vector3 deltaMove = Vector3.zero;
    private ScreenTouchType touchType;

    /// <summary>
    /// Hold time in seconds for a long press. At the default of 0, it triggers on the second held
    /// frame if the pointer stayed within touchLongSensitivity.
    /// </summary>
    [SerializeField]
    protected float touchLongTriggTime = 0f;
    private bool touchLongIsDone = false;

    /// <summary>
    /// Pixel radius from the press point within which the press still counts as a long press; the
    /// default is 20.
    /// </summary>
    [SerializeField]
    protected float touchLongSensitivity = 20f;

    protected abstract void OnTouchStart(Vector3 tapPositon, TouchHandlerLeft.ScreenTouchType touchType);
    protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandlerLeft.ScreenTouchType touchType);
    protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandlerLeft.ScreenTouchType touchType);

    protected virtual void OnTouchLong() { }

    // Helper function to convert a position from Screen Coordinates to World Coordinates
    public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
    {
        // Throws if cam is unset, while the raycast helpers return null in that case.
        return cam.ScreenToWorldPoint(tapPosition);
    }

    // Helper function to detect whether there is a Game Object underneath given Screen Space coordinates
    public GameObject GetTouchedGameObj(Vector3 tapPosition)
    {
        if (cam != null)
        {
            RaycastHit hitInfo;
            // Limited to the camera's far clip distance; returns the first hit or null.
            if (Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hitInfo, cam.far))
            {
                return hitInfo.transform.gameObject;
            }
            else
            {
                return null;
            }
        }
        return null;
    }

    // Another way of Detecting the GameObject
    public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
    {
        if (cam != null)
        {
            // Returns every object hit along the camera ray, limited to the far plane.
            RaycastHit[] hitInfo = Physics.RaycastAll(cam.ScreenPointToRay(tapPosition), cam.far);
            // When nothing is hit the result is null, so callers must check for null rather than
            // an empty array.
            if (hitInfo.Length > 0)
            {
                GameObject[] objects = new GameObject[hitInfo.Length];
                for (int i = 0; i < hitInfo.Length; i++)
                {
                    objects[i] = hitInfo[i].transform.gameObject;
                }
                return objects;
            }
            else
            {
                return null;
            }
        }
        return null;
    }

    void LateUpdate()
    {
        currMousePos = Input.mousePosition;
        // Elapsed time since the last press start, computed every frame whether or not a press is
        // active.
        duration = Time.time - touchStartTime;
        // Uses the previous held frame's position, which gives the movement since that frame.
        deltaMove = currMousePos - prevMousePos;
        if (Input.GetMouseButton(0) && !touchStarted)
        {
            currMousePos = Input.mousePosition;
            touchStarted = true;
            prevMousePos = currMousePos;
            initialMousePos = currMousePos;
            touchStartTime = Time.time;
            // Starts each press with TouchNormal, set by the reset or the enum default, unless
            // changed through TouchType.
            OnTouchStart(currMousePos, touchType);
        }
        else if (Input.GetMouseButton(0) && touchStarted)
        {

            touchIsMoving = true;
            SetTouchTypeAndTriggerEvent();
            prevMousePos = currMousePos;
            // Choose constant calls to get OnTouchMoved on stationary held frames as well.
            if (isTouchMovedConstantlyCalled)
            {
                OnTouchMoved(currMousePos, deltaMove, duration, touchType);
            }
            else if (deltaMove != Vector3.zero)
            {
                OnTouchMoved(currMousePos, deltaMove, duration, touchType);
            }
        }
        else if (!Input.GetMouseButton(0))
        {
            // Only a press that actually started gets an end event, and only once.
            if (touchStarted == true || touchIsMoving == true)
            {
                OnTouchEnd(currMousePos, duration, touchType);
                ResetAllVarOnTouchEnd();
            }
        }
    }

    private void SetTouchTypeAndTriggerEvent()
    {
        // Screen-space distance from where the press began.
        float dist = Vector3.Distance(initialMousePos, currMousePos);
        if (!touchLongIsDone && (dist <= touchLongSensitivity) && (duration >= touchLongTriggTime))
        {
            touchType = ScreenTouchType.TouchLong;
            OnTouchLong();
            // Ensures that OnTouchLong runs only once per press.
            touchLongIsDone = true;
        }
    }

    /// <summary>
    /// Clears the per-press state so that the next press of button 0 starts fresh.
    /// </summary>
    private void ResetAllVarOnTouchEnd()
    {
        touchStarted = false;
        touchIsMoving = false;
        touchLongIsDone = false;
        touchType = ScreenTouchType.TouchNormal;
        prevMousePos = Vector3.zero;
        initialMousePos = Vector3.zero;
    }

    //Getter &Setters
    public ScreenTouchType TouchType
    {
        get
        {
            return touchType;
        }
        set
        {
            touchType = value;
        }
    }

    public Camera Cam
    {
        get
        {
            return cam;
        }
        set
        {
            cam = value;
        }

    }

    public bool IsTouchMovedConstantlyCalled
    {
        get
        {
            return isTouchMovedConstantlyCalled;
        }
        set
        {
            isTouchMovedConstantlyCalled = value;
        }
    }
}

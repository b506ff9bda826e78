/*
 * Abstract base that turns mouse button 0 into touch start, move, long-press and end callbacks.
 * LateUpdate keeps the state: the first held frame fires OnTouchStart, later held frames check for
 * a long press and may fire OnTouchMoved, and the first released frame fires OnTouchEnd and resets
 * the state. Subclasses must implement the three abstract callbacks. The raycast helpers and
 * ConvertScreenToWorld need cam set, by the inspector, the Cam property or a subclass.
 */
using UnityEngine;
public abstract class TouchHandler : MonoBehaviour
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
    /// Seconds the pointer must be held before a long press. With the default of 0, a press counts
    /// as a long press on its second held frame if it has moved 20 pixels or less.
    /// </summary>
    [SerializeField]
    protected float touchLongTriggTime = 0f;
    private bool touchLongIsDone = false;

    /// <summary>
    /// Largest distance in screen pixels from the press point for the press to still count as a
    /// long press.
    /// </summary>
    [SerializeField]
    protected float touchLongSensitivity = 20f;

    protected abstract void OnTouchStart(Vector3 tapPositon, TouchHandler.ScreenTouchType touchType);
    protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType);
    protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType);

    protected virtual void OnTouchLong() { }

    // Helper function to convert a position from Screen Coordinates to World Coordinates
    public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
    {
        // Unlike the raycast helpers, this does not check cam for null.
        return cam.ScreenToWorldPoint(tapPosition);
    }

    // Helper function to detect whether there is a Game Object underneath given Screen Space coordinates
    public GameObject GetTouchedGameObj(Vector3 tapPosition)
    {
        if (cam != null)
        {
            RaycastHit hitInfo;
            // Returns the first object hit within the camera's far clip distance, or null if
            // nothing is hit or cam is unset.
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
            // Casts along the camera ray up to the far plane and returns every hit.
            RaycastHit[] hitInfo = Physics.RaycastAll(cam.ScreenPointToRay(tapPosition), cam.far);
            // Returns null rather than an empty array when nothing is hit.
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
        // Computed every frame, even when idle; it is only meaningful while a touch is active.
        duration = Time.time - touchStartTime;
        // prevMousePos still holds last frame's position here, so on held frames this is the
        // per-frame movement.
        deltaMove = currMousePos - prevMousePos;
        if (Input.GetMouseButton(0) && !touchStarted)
        {
            currMousePos = Input.mousePosition;
            touchStarted = true;
            prevMousePos = currMousePos;
            initialMousePos = currMousePos;
            touchStartTime = Time.time;
            // touchType is TouchNormal here unless the TouchType setter changed it, because it
            // only becomes TouchLong later in a press.
            OnTouchStart(currMousePos, touchType);
        }
        else if (Input.GetMouseButton(0) && touchStarted)
        {

            touchIsMoving = true;
            SetTouchTypeAndTriggerEvent();
            prevMousePos = currMousePos;
            // When true, OnTouchMoved fires on every held frame; when false, it fires only on
            // frames where the pointer moved.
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
            // Fires OnTouchEnd once per press, because the reset clears the flags.
            if (touchStarted == true || touchIsMoving == true)
            {
                OnTouchEnd(currMousePos, duration, touchType);
                ResetAllVarOnTouchEnd();
            }
        }
    }

    private void SetTouchTypeAndTriggerEvent()
    {
        // Distance in screen pixels between the press point and the current pointer.
        float dist = Vector3.Distance(initialMousePos, currMousePos);
        if (!touchLongIsDone && (dist <= touchLongSensitivity) && (duration >= touchLongTriggTime))
        {
            touchType = ScreenTouchType.TouchLong;
            OnTouchLong();
            // OnTouchLong fires at most once per press; the flag is cleared on release.
            touchLongIsDone = true;
        }
    }

    /// <summary>
    /// duration and touchStartTime are not reset; the next press overwrites touchStartTime.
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

/*
 * Same drag behaviour as TouchDrag, but driven by TouchHandlerLeft events. A press on this
 * object's collider while player.isGameStart is true raises the object by YOffset. Moves track the
 * pointer converted to world space. Release clamps the position to the ±XTopLimit and ±YTopLimit
 * box. Each instance reads the same global mouse input, so the collider test alone decides which
 * draggable reacts.
 */
using UnityEngine;

public class TouchDragLeft : TouchHandlerLeft
{

    private Vector3 orignalPosition;
    protected bool isClicked = false;
    public float DragPositionOffsetX = 0;
    public float DragPositionOffsetY = 0;
    public GamePlayer player;
	public float YOffset = 100f; 
    public float YTopLimit = 300f;
    public float XTopLimit = 180f;
	
	protected virtual void Start()
	{
		// Finding the camera by name overrides the serialized cam. Overrides of this virtual Start
		// must call it, or cam stays as serialized.
		cam = GameObject.Find ("tk2dCamera").GetComponent<Camera> ();
	}
    protected override void OnTouchStart(Vector3 tapPositon, TouchHandlerLeft.ScreenTouchType touchType)
    {
        Ray ray = cam.ScreenPointToRay(tapPositon);
        RaycastHit hitInfo;
        //check gameObject's collider been raycast with current touch position
        if (collider.Raycast(ray, out hitInfo, 100000000) && player.isGameStart) {
           
                transform.position = new Vector3(transform.position.x, transform.position.y + YOffset, transform.position.z);
                orignalPosition = transform.position;
                isClicked = true;
        

        }
    }

    protected override void OnTouchMoved(UnityEngine.Vector3 tapPosition, UnityEngine.Vector3 deltaMove, float duration, TouchHandlerLeft.ScreenTouchType touchType)
    {
        if (isClicked)
        {
            
            tapPosition = cam.ScreenToWorldPoint(tapPosition);
            // For example, with the defaults a pointer at world (30, 50) puts the object at (30,
            // 150).
            transform.position = new Vector3(tapPosition.x + (DragPositionOffsetX * Screen.width),
                tapPosition.y + (DragPositionOffsetY * Screen.height) + YOffset, transform.position.z);
            
        }
    }



    protected override void OnTouchEnd(UnityEngine.Vector3 tapPosition, float duration, TouchHandlerLeft.ScreenTouchType touchType)
    {
        if (isClicked)
        {
            isClicked = false;
            // Clamping happens only at release. With YTopLimit 300, y -350 becomes -300; with
            // XTopLimit 180, x 200 becomes 180.
            if (transform.position.y > YTopLimit) {
                transform.position = new Vector3(transform.position.x,YTopLimit, transform.position.z);
            }
            if (transform.position.y < -YTopLimit) {
                transform.position = new Vector3(transform.position.x,-YTopLimit, transform.position.z);
            }
            if (transform.position.x > XTopLimit) {
                transform.position = new Vector3(XTopLimit,transform.position.y, transform.position.z);
            }
            if (transform.position.x < -XTopLimit) {
                transform.position = new Vector3(-XTopLimit, transform.position.y, transform.position.z);
            }
            

        }
    }
}

/*
 * Lets the player drag this object with the pointer events that TouchHandler dispatches. A press
 * that hits this object's collider while player.isGameStart is true lifts the object by YOffset
 * and starts the drag. Later moves make the object follow the pointer in world space. On release,
 * the position is clamped to ±XTopLimit on x and ±YTopLimit on y.
 */
using UnityEngine;

public class TouchDrag : TouchHandler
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
		// Finds the camera by object name, replacing any cam assigned in the inspector. Subclasses
		// that override Start must call this or cam is never set from here.
		cam = GameObject.Find ("tk2dCamera").GetComponent<Camera> ();
	}
    protected override void OnTouchStart(Vector3 tapPositon, TouchHandler.ScreenTouchType touchType)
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

    protected override void OnTouchMoved(UnityEngine.Vector3 tapPosition, UnityEngine.Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
    {
        if (isClicked)
        {
            
            tapPosition = cam.ScreenToWorldPoint(tapPosition);
            // With both drag offsets at 0, the object sits YOffset above the pointer; for example,
            // pointer world y 50 gives object y 150.
            transform.position = new Vector3(tapPosition.x + (DragPositionOffsetX * Screen.width),
                tapPosition.y + (DragPositionOffsetY * Screen.height) + YOffset, transform.position.z);

            
        }
    }



    protected override void OnTouchEnd(UnityEngine.Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
    {
        if (isClicked)
        {
            isClicked = false;
            // Limits apply only on release, so the object can go past them while dragging. With
            // the defaults, y 420 becomes 300 and x -250 becomes -180.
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

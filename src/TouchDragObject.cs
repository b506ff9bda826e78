using UnityEngine;

/// <summary>
/// Logs each active touch's phase every frame, with its finger id and position or movement.
/// </summary>
public class TouchDragObject : MonoBehaviour {

	public TouchDragObject(){
	
	}
	void Update(){
		int touchCount =  Input.touchCount;


		if (touchCount>0) {
						// Each touch is handled on its own, so with two fingers down two lines are
						// logged in the same frame.
						for (int i=0; i < touchCount; i++) {
								Touch t = Input.GetTouch (i);
		
								TouchPhase tPhase = t.phase;
                switch(tPhase) {
                    case TouchPhase.Began: {
                    Debug.Log("New touch detected at position " + t.position + " , index " + t.fingerId);
                        break;
                    }
                    case TouchPhase.Moved: {
                    Debug.Log("Touch index " + t.fingerId + " has moved by " + t.deltaPosition);

                        break;
                    }
                    case TouchPhase.Stationary: {
                    Debug.Log("Touch index " + t.fingerId + " is stationary at position " + t.position);

                        break;
                    }
                    case TouchPhase.Ended: {
                    // MonoBehaviour.print writes through Debug.Log, like the other branches.
                    print("Touch index " + t.fingerId + " ended at position " + t.position);

                        break;
                    }
                    case TouchPhase.Canceled: {
                    Debug.Log("Touch index " + t.fingerId + " cancelled");
                        break;
                    }
                }

						}

				}
		
				
				}
	
	/// <summary>
	/// Unity does not call a method by this name automatically, so it runs only if called
	/// explicitly. It reacts only when exactly one touch is present.
	/// </summary>
	void Update1(){
		// check the number of touches on the device screen
		if(Input.touchCount == 1) {
			Touch myTouch = Input.GetTouch(0);
			Touch[] myTouches = Input.touches;
			for(int i = 0; i < Input.touchCount; i++)
			{
				Debug.Log("myTouches "+"___________");
				
			}
		}
	}
}

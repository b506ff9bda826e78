/*
 * Keeps this object's world rotation at its Awake value by reapplying it after each frame's
 * updates.
 */
using UnityEngine;

public class GearCollider : MonoBehaviour {
    private Quaternion rotation;

    public GearCollider () {
		
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

    void Awake()
    {
        rotation = transform.rotation;
    }

    void LateUpdate()
    {
        transform.rotation = rotation;
    }
}

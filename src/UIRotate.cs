/*
 * Spins the object around z at speed degrees per second.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {

    public float speed = 10.0f;

    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}

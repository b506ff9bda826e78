using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class Opponent : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }

    // Use this for initialization
    void Start()
    {
    }
}

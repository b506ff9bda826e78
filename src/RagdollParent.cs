using UnityEngine;

/// <summary>
/// Holds a reference to the player; it has no behaviour of its own.
/// </summary>
public class RagdollParent : MonoBehaviour
{

	public PlayerParent playerParent;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

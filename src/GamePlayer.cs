using UnityEngine;

/// <summary>
/// Holds links to the scene objects; it has no behaviour of its own.
/// </summary>
public class GamePlayer : MonoBehaviour
{
    public GameplayController controller;
    public PlayerParent parent;
    public bool isGameStart = false;
    public HUD hud;

    private int index;  
    private float stepTime = 0.20f;      // delay time to show the next body parts
    private int rotateValue = 10; // to rotate the body parts to top and bottom.

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Shows the tutorial until init starts the player, runs the player's tap and release coroutines
 * while the game isn't over, and shows the game over screen on request.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour {
    public PlayerParent player;
    public GameOverScreen gameOverScreen;
    public GameObject tutorial;

    private void Start()
    {
        tutorial.SetActive(true);
    }

    public void init() { 
        tutorial.SetActive(false);
        player.StartGame();
    }

    public void onTouchStart()
    {
        if (!Constant.gameOver)
        {
            StartCoroutine(player.OnTap());
        }
    }

    public void onTouchEnd()
    {
        // Cleared before the game-over check, so the flag resets even after play has ended.
        Constant.isTaped = false;
        if (!Constant.gameOver)
            StartCoroutine(player.onRelease());
    }

    public void activateGameOver()
    {
        gameOverScreen.gameObject.SetActive(true);
    }
}

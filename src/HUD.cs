using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the score and pause panel and adds up time spent on the building while the app is in the
/// foreground.
/// </summary>
public class HUD : MonoBehaviour
{
    public TextMesh scoretxt;       //score text.
    public GameObject pausePanel;   //pause panel.

    private bool isGameOver;        //check is game over or not.
    private bool isGamePaused;      //check if game is paused.

    private float MaxScaleX = 1f; 

    // Use this for initialization
    void Start()
    {
        Constant.gameOver = false;      //Game over value false when HUD is shown.
        Constant.barNumber = Constant.BarValue;
        AdManager.RequestInterstitial();  //requesting show interstitials.
    }

    //updating health.
    public void updateHealth(int health)
    {
        
    }

    //adding scores to the HUD.
    public void addScore(int pScore)
    {

        // Only the text changes; the caller owns the score value.
        scoretxt.text = pScore + "";
    }

    //onClicking pause button.
    public void onPauseButtonPressed()
    {
        // The panel is toggled from the flag before pauseResumeGame flips it, so it shows when
        // pausing and hides when resuming.
        pausePanel.SetActive(!Constant.isPausedVar);    //pause the game.
        Constant.pauseResumeGame();                     //pausing the game.
    }

    //on clicking home button, on the top left corner.
    void onHomePressed()
    {
        // Goes through the pause toggle before the scene changes.
        onPauseButtonPressed();        
        Screens.gotoScreen("MainMenu");
    }

    //before changing the scene make the game resume.
    IEnumerator backToMain()
    {
        yield return new WaitForSeconds(0.1F);
        Screens.gotoScreen("MainMenu");
    }

    //Update--
    void Update()
    {
        onBackPressed();                       //check is the back key pressed.
        // Time is not counted while the application is paused.
        if (Constant.isPlayerOnBuilding && !isGamePaused)
        {
            Constant.TIME_ON_BUILDING += Time.deltaTime;
        }
    }

    //detecting the back key pressed event.
    public void onBackPressed()
    {
        // The scene change is delayed through backToMain instead of happening in the same frame as
        // the key press.
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyUp(KeyCode.Escape))
        {
            Debugger.e("Input.GetKeyUp (KeyCode.Escape) ");
            StartCoroutine(backToMain());
        }
    }

    //called when ever the game lesses its focus.
    void OnApplicationPause(bool pauseStatus)
    {
        isGamePaused = pauseStatus;
    }

    //manages the back key pressed.
    public void backHandling()
    {
        if (!Constant.isPausedVar)
        {
            onPauseButtonPressed();
        }
        else
        {
            StartCoroutine(backToMain());
        }
    }

    public void UpdateProgressBar(float currentHealth)
    {
       
    }
}

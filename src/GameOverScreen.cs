using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Saves the best score, plays the count-up of the score texts, then after a delay shows ads and
/// pushes scores and achievements online.
/// </summary>
public class GameOverScreen : MonoBehaviour
{
    public TextMesh score;  //score display.
    public TextMesh bestScore; //bestScore display.

    //Called when the appliation is first lauched -- used for initialization.
    void Start()
    {
        // Runs before the bar and pause flags are set below, so those two values win over whatever
        // resetValues leaves.
        Utils.resetValues();  //reseting all constatnt and static values.
        Constant.barNumber = Constant.BarValue;
        Constant.gameInPauseState = false;
        StartCoroutine(animateText());
        StartCoroutine(showAds());
    }

    //animating text of the score board.
    IEnumerator animateText()
    {
        // The short wait lets the screen appear before the numbers start counting up from zero.
        yield return new WaitForSeconds(0.2F);

        // Must run before the read below so a new record shows as the best score in the same pass.
        setHighestScore();  //getting highest score.

        int best_Score = PlayerPrefs.GetInt(Constant.ScoreKey, 0);

        Constant.AnimateText(this, score, 0, Constant.score, 1f);
        Constant.AnimateText(this, bestScore, 0, best_Score, 1f);
        
        
    }

    //saving highest or the best score.
    private void setHighestScore()
    {
        int highestScore = PlayerPrefs.GetInt(Constant.ScoreKey, 0);
        if (Constant.score > highestScore)
        {
            PlayerPrefs.SetInt(Constant.ScoreKey, Constant.score);
        }
    }

    //updating online leaderboard scores.
    void setScoresOnLeaderboard()
    {
        int best_Score = PlayerPrefs.GetInt(Constant.ScoreKey, 0); //getting highest scoer.
        AchievementController.saveLeaderboard(best_Score);         //saving on leadearboard.
    }

    //update the all achievement contents to the leaderboard.
    IEnumerator showAds()
    {
        // Constant.isFirstTime is set true after the check, so no interstitial is shown on the
        // first game-over after launch, only on later ones.
        yield return new WaitForSeconds(1.5F);
        if (Constant.isFirstTime)
        {
            AdManager.ShowInterstitial();   //showing custom interstitials.
            AdManager.ShowPHContent("level_complete");
        }
        Constant.isFirstTime = true;

        // Sign-in is prompted at most once per run; the flag is not cleared here.
        if (!Constant.isLoginScreenShow)
        {
            Constant.isLoginScreenShow = true;
            AchievementController.SignIn();   //call first time signin.
        }

        setScoresOnLeaderboard();
        AchievementController.UnlockAchievementsForScoreUpdate(Constant.score);   //score achievements..
        AchievementController.UnlockAchievementsForLevelFail(PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY)); //level fail achievements.
        AchievementController.UnlockAchievementsTimeStay(Constant.TIME_ON_BUILDING);    //time on building achievements.
        AchievementController.UnlockAchievementsForSession(AchievementController.A_NO_OF_TIME_SESSION_VALUE);   //session achievements.
        // Cleared after reporting so the next game counts its own time on the building from zero.
        Constant.TIME_ON_BUILDING = 0;
    }

    //getting the achievement progress.
    int getCount(String key)
    {
        return PreferencesManager.getAchievementProgress(key);
    }

    //update method.
    void Update()
    {
        onBackPressed();
    }

    /// <summary>
    /// The score is cleared before the scene loads so the new game starts counting from zero.
    /// </summary>
    void onRetryPressed()
    {
        Constant.score = 0;
        Screens.gotoScreen("GamePlayScene");
        Constant.sessionCount++;
    }

    void onLeaderBoardPressed()
    {
        if (AchievementController.IsLoggedIn())
        {
            AchievementController.DisplayLeaderboard();
        }
        else
        {
            AchievementController.SignIn();
        }
    }

    void onHomePressed()
    {
        Screens.gotoScreen("MainMenu");
    }

    void onNoAdsPressed()
    {
        
    }

    public void onBackPressed()
    {
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyUp(KeyCode.Escape))
        {
            this.onHomePressed();
        }
    }
}

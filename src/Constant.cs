using System.Collections;
using UnityEngine;

/// <summary>
/// Shared game state, PlayerPrefs keys and small helpers that every scene reads.
/// </summary>
public class Constant
{
    public static bool DEV = false;     //debug logs on or off.

    public static bool gameOver;
    public static bool isTaped;
    public static bool mute;
    public static bool isPausedVar;
    public static bool gameInPauseState;
    public static bool isPlayerOnBuilding;
    public static bool isFirstTime = false;
    public static bool isLoginScreenShow = false;
    public static bool startHightlight;

    public static int score;
    public static int sessionCount;
    public const int BarValue = 0;
    public static int barNumber = BarValue;
    public static int ColorNumber;
    public static int noOfGears = 3;
    public static float rotationOfGears = 0;
    public static float sizeOfGears = 0;
    public static float TIME_ON_BUILDING;     //seconds on the building in this run.

    //PlayerPrefs keys.
    public const string TutorialPlayed = "TutorialPlayed";
    public static string ScoreKey = PreferencesManager.key_score;
    public const string NO_OF_TIMES_LEVEL_FAIL_KEY = "NoOfTimesLevelFail";
    public const string NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY = "NoOfTimesLevelFailSession";

    /// <summary>
    /// Counts the text up from one value to another over the given seconds, ending on the last one.
    /// </summary>
    public static void AnimateText(MonoBehaviour owner, TextMesh text, int from, int to, float seconds)
    {
        owner.StartCoroutine(countText(text, from, to, seconds));
    }

    static IEnumerator countText(TextMesh text, int from, int to, float seconds)
    {
        for (float elapsed = 0; elapsed < seconds; elapsed += Time.deltaTime)
        {
            text.text = (from + (int)((to - from) * elapsed / seconds)) + "";
            yield return null;
        }
        text.text = to + "";
    }

    //pausing or resuming the game.
    public static void pauseResumeGame()
    {
        isPausedVar = !isPausedVar;
        gameInPauseState = isPausedVar;
        Time.timeScale = isPausedVar ? 0 : 1;
    }

    /// <summary>
    /// A coroutine on the owner that ends once the game is not paused.
    /// </summary>
    public static Coroutine _sync(MonoBehaviour owner)
    {
        return owner.StartCoroutine(waitWhilePaused());
    }

    static IEnumerator waitWhilePaused()
    {
        while (isPausedVar)
        {
            yield return null;
        }
    }
}

using UnityEngine;

/// <summary>
/// Marks the tutorial as seen when it opens, so Play on the main menu skips it after this.
/// </summary>
public class TutorialScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt(Constant.TutorialPlayed, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onHomePressed()
    {
        Screens.gotoScreen("MainMenu");
    }


    public void onPlayPressed()
    {
        Screens.gotoScreen("GamePlayScene");
        Constant.sessionCount++;
    }
}

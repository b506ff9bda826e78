using UnityEngine;

/// <summary>
/// Restores the mute setting, starts the music and shows ads; the Android back key quits the app.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public tk2dSprite muteBtn;
    public GameObject audioSource;

    //Called when the appliation is first lauched -- used for initialization.
    void Start()
    {
        Constant.isPausedVar = false;
        // Music only plays if an object named BgMusic exists; every mute and unmute path depends
        // on that name.
        audioSource = GameObject.Find("BgMusic");   //finding the game object of Audio source object with name "BgMusic".
        // Mute is stored as 1 and unmute as 0 under the "mute" key.
        Constant.mute = PlayerPrefs.GetInt("mute", 0) == 1;

        if (!Constant.mute)
        {
            // Checking isPlaying keeps the music from starting over each time the menu is opened
            // again.
            if ((audioSource != null) && !audioSource.GetComponent<AudioSource>().isPlaying)
            {
                audioSource.GetComponent<AudioSource>().Play(); //audio source start playing.
            }
        }
        else
        {
            muteBtn.color = new Color(0.61960784f, 0.61960784f, 0.61960784f);
        }

        loadAndShowAds(); //ad loading and showing.
    }

    //Update -- called once per frame..
    void Update()
    {
        onBackPressed();
    }

    //click on the play button.
    public void OnPlayPressed()
    {
        Constant.score = 0;

        // The first play goes to the tutorial, and the tutorial sets this flag.
        if (PlayerPrefs.GetInt(Constant.TutorialPlayed, 0) == 1)
        {
            Screens.gotoScreen("GamePlayScene");
            Constant.sessionCount++;
        }else
        {
            Screens.gotoScreen("TutorialScene");
        }
    }

    public void Reset()
    {
        // Deletes every saved value, including the best score, the mute setting and the tutorial
        // flag.
        PlayerPrefs.DeleteAll();
    }

    //click on the mute button .
    public void onMutePressed()
    {
        if (!Constant.mute)
        {
            if (audioSource != null)
            {
                audioSource.GetComponent<AudioSource>().Stop();
            }
            muteBtn.color = new Color(0.61960784f, 0.61960784f, 0.61960784f);
            PlayerPrefs.SetInt("mute", 1);
            Constant.mute = true;
        }
        else
        {
            if (audioSource != null)
            {
                audioSource.GetComponent<AudioSource>().Play();
            }
            // Color takes components from 0 to 1, so values above 1 still give white here.
            muteBtn.color = new Color(255f, 255f, 255f);
            PlayerPrefs.SetInt("mute", 0);
            Constant.mute = false;
        }
    }

    //quiting the Game when pressed the back key.
    public void onBackPressed()
    {
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //loading and showing ads.
    private void loadAndShowAds()
    {
        AdManager.RequestBanner(true);
        // On the first menu visit the launch content is shown and an interstitial requested; on
        // later visits the requested interstitial is shown.
        if (!AdManager.Islaunched)
        {
            AdManager.Islaunched = true;
            AdManager.ShowPHContent("game_launch");
            AdManager.RequestInterstitial();
        }else
        {
            AdManager.ShowInterstitial();
        }
    }

    //on clicking leaderboard button.
    void DisplayLeaderboard()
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

    //on clicking acheievent button.
    void DisplayAchievements()
    {
        if (AchievementController.IsLoggedIn())
        {
            AchievementController.DisplayAchievement();
        }
        else
        {
            AchievementController.SignIn();
        }
    }
}

/*
 * Seven menu tests, each starting from GameTest's reset. Each loads a scene and drives it with
 * host commands to wait, send a message to a named object or press a key. It then checks the
 * scene, named objects, captured log lines, saved values and Constant's statics, and its steps
 * depend on their order.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 7: launch, main menu, play, mute, reset, leaderboard and achievements, back key.</summary>
public class MenuTests : GameTest
{
    const string Board = "LEADERBOARD_ID_PLACEHOLDER";

    [Fact]
    public void Launch_keeps_music_and_achievements_and_opens_the_menu_after_a_second()
    {
        // Stored before launch, with no social platform, so the later checks show the launch both
        // clears this count and activates Play Games.
        PlayerPrefs.SetInt(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY, 4);
        Social.Active = null;
        Load("Splash");
        // Splash must still be showing at 0.9 s and be gone by 1.1 s, which pins the switch to the
        // menu near one second.
        Run("wait 0.9");
        Assert.Equal("Splash", Engine.Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.NotNull(GameObject.Find("BgMusic").GetComponent<GameState>());
        Assert.NotNull(GameObject.Find("AchievementController"));
        Assert.Contains("ads: ads and analytics started", Printed);
        Assert.Equal(0, PlayerPrefs.GetInt(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY, -1));
        Assert.IsType<PlayGamesPlatform>(Social.Active);
    }

    [Fact]
    public void Menu_plays_music_shows_launch_content_first_and_the_interstitial_on_later_visits()
    {
        Load("Splash");
        Run("wait 1.2");
        Assert.True(Find<AudioSource>("BgMusic").isPlaying);
        // Carriage returns are stripped so the three lines match in this order whatever the line
        // ending.
        Assert.Contains("ads: banner requested and shown\nads: content shown for game_launch\nads: interstitial requested", Printed.Replace("\r", ""));
        // The first visit only requests the interstitial, and loading the menu again shows it.
        Assert.DoesNotContain("interstitial shown", Printed);
        Load("MainMenu");
        Assert.Contains("ads: interstitial shown", Printed);
    }

    [Fact]
    public void Menu_restores_mute_greys_the_button_and_keeps_the_music_off()
    {
        PlayerPrefs.SetInt("mute", 1);
        Load("Splash");
        Run("wait 1.2");
        Assert.True(Constant.mute);
        Assert.False(Find<AudioSource>("BgMusic").isPlaying);
        // Precision 2 compares both values rounded to two decimals.
        Assert.Equal(0.62f, Find<tk2dSprite>("MuteButton").color.r, 2);
    }

    [Fact]
    public void Play_opens_the_tutorial_overlay_and_saves_its_flag_then_plays_count_sessions()
    {
        Load("MainMenu");
        Run("send MainMenu OnPlayPressed", "wait 0.1");
        Assert.Equal("GamePlayScene", Engine.Scene);
        Assert.NotNull(GameObject.Find("Tutorial"));
        // The tutorial flag is saved on opening the game, but a session counts only once the
        // tutorial's play is pressed, while the later menu press counts at once.
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.TutorialPlayed, 0));
        Assert.Equal(0, Constant.sessionCount);
        Run("send Tutorial onPlayPressed", "wait 0.1");
        Assert.Equal(1, Constant.sessionCount);
        Run("send Tutorial onHomePressed");
        Assert.Equal("MainMenu", Engine.Scene);
        Run("send MainMenu OnPlayPressed");
        Assert.Equal("GamePlayScene", Engine.Scene);
        Assert.Equal(2, Constant.sessionCount);
    }

    [Fact]
    public void Mute_button_stops_and_restarts_the_music_and_saves_the_setting()
    {
        Load("Splash");
        Run("wait 1.2", "send MainMenu onMutePressed");
        Assert.False(Find<AudioSource>("BgMusic").isPlaying);
        Assert.Equal(0.62f, Find<tk2dSprite>("MuteButton").color.r, 2);
        // Each default is the opposite of the expected value, so a missing key fails the check.
        Assert.Equal(1, PlayerPrefs.GetInt("mute", 0));
        Run("send MainMenu onMutePressed");
        Assert.True(Find<AudioSource>("BgMusic").isPlaying);
        Assert.True(Find<tk2dSprite>("MuteButton").color.r >= 1);
        Assert.Equal(0, PlayerPrefs.GetInt("mute", 1));
        Assert.False(Constant.mute);
    }

    [Fact]
    public void Reset_button_deletes_every_saved_value()
    {
        PlayerPrefs.SetInt(Constant.ScoreKey, 12);
        PlayerPrefs.SetInt(Constant.TutorialPlayed, 1);
        Load("MainMenu");
        Run("send MainMenu Reset");
        // A default of -1 shows the keys were removed, not just set to 0.
        Assert.Equal(-1, PlayerPrefs.GetInt(Constant.ScoreKey, -1));
        Assert.Equal(-1, PlayerPrefs.GetInt(Constant.TutorialPlayed, -1));
    }

    [Fact]
    public void Leaderboard_and_achievement_buttons_sign_in_first_then_show_the_lists()
    {
        Load("MainMenu");
        // The first press of each button signs in and prints no list; only after a saved score of
        // 7 and an unlocked achievement do the next presses print both lists.
        Run("send MainMenu DisplayAchievements");
        Assert.True(SignedIn);
        Assert.DoesNotContain("play games: achievements", Printed);
        PlayGamesPlatform.Activate();
        Run("send MainMenu DisplayLeaderboard");
        Assert.True(SignedIn);
        Assert.DoesNotContain("play games: leaderboard", Printed);
        AchievementController.saveLeaderboard(7);
        AchievementController.UnlockAchievement(AchievementController.A_THIRTY_SCORE);
        Run("send MainMenu DisplayLeaderboard", "send MainMenu DisplayAchievements");
        Assert.Contains("play games: leaderboard " + Board + ": 7", Printed);
        Assert.Contains("play games: achievements: " + AchievementController.A_THIRTY_SCORE, Printed);
    }

    [Fact]
    public void Back_key_on_android_goes_home_from_the_game_after_a_tenth_of_a_second_and_quits_the_menu()
    {
        Load("GamePlayScene");
        // The game scene is still up 0.05 s after the key and home by 0.15 s, so the back key acts
        // after a delay.
        Run("key escape", "wait 0.05");
        Assert.Equal("GamePlayScene", Engine.Scene);
        Run("wait 0.1");
        Assert.Equal("MainMenu", Engine.Scene);
        // In the menu the back key quits only on Android.
        Application.platform = RuntimePlatform.WindowsEditor;
        Run("key escape");
        Assert.False(Engine.Quit);
        Application.platform = RuntimePlatform.Android;
        Run("key escape");
        Assert.True(Engine.Quit);
    }
}

/*
 * Drives whole runs in GamePlayScene, which the constructor loads again for each test because
 * xUnit makes a new instance per test. Tests send messages such as init, onTouchStart and
 * onTouchEnd through Run, wait in game seconds, and then check positions, velocities, Constant
 * values, preferences, and printed sound and service lines. To test a section, a wall or a gear,
 * the player's transform is set directly and then a short wait lets the game react.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 16, in the host's GamePlayScene.</summary>
public class RunTests : GameTest
{
    public RunTests() { Load("GamePlayScene"); }

    /// <summary>
    /// GameObject.Find skips inactive objects, so this throws when the named object is missing or
    /// hidden.
    /// </summary>
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>
    /// Returns every live object with exactly this name; an empty array means none.
    /// </summary>
    static GameObject[] All(string name) { return Engine.ActiveObjects.Where(g => g.name == name).ToArray(); }

    [Fact]
    public void Init_hides_the_overlay_and_launches_the_player_and_the_camera_lead_shrinks_to_100()
    {
        // The launch velocity must land in 1150 to 1200, and the camera starts 245 above the
        // player; one second later the player is above 0 and the gap has shrunk to 100.
        Assert.NotNull(GameObject.Find("Tutorial"));
        Run("send Gameplay init");
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Contains("sound: FirstTapSound plays", Printed);
        Assert.InRange(Player.rigidbody2D.velocity.y, 1150, 1200);
        Assert.Equal(245, At("tk2dCamera").y - At("Player").y, 1);
        Run("wait 1");
        Assert.True(At("Player").y > 0);
        Assert.Equal(100, At("tk2dCamera").y - At("Player").y, 1);
    }

    [Fact]
    public void A_touch_hooks_the_nearest_gear_in_range_rides_it_grows_the_rope_and_resets_the_pose()
    {
        Transform arm = GameObject.Find("LeftArm").transform;
        // The arm starts at 75 degrees, so a reading of 30 after the hook shows that the pose was
        // reset.
        arm.localRotation = Quaternion.Euler(0, 0, 75);
        Run("send Gameplay init", "send Gameplay onTouchStart", "wait 0.3");
        Transform gear = Player.transform.parent;
        Assert.Equal(new Vector3(-100, -50, -6), gear.position);
        Assert.Equal(4, gear.GetComponent<CircleEnemy>().rotationSpeed);
        Assert.True(Player.rigidbody2D.isKinematic);
        Assert.Contains("sound: CircleMoveSound plays\nsound: HookSound plays", Printed.Replace("\r", ""));
        Assert.Equal(30, arm.localRotation.eulerAngles.z, 1);
        Vector3 before = At("Player");
        float reach = Vector3.Distance(before, gear.position);
        // Rope scale x is expected to be 0.004 per unit of reach, ignoring sign; a reach of 250
        // would give 1.
        Assert.Equal(reach * 0.004f, Math.Abs(GameObject.Find("Rope").transform.localScale.x), 1);
        Run("wait 0.2");
        // Two tenths of a second later the player has moved but kept the same distance to the
        // gear, so it is circling the gear.
        Assert.NotEqual(before, At("Player"));
        Assert.Equal(reach, Vector3.Distance(At("Player"), gear.position), 1);
    }

    [Fact]
    public void Lifting_the_touch_unhooks_and_pushes_the_player_along_its_facing()
    {
        Run("send Gameplay init", "send Gameplay onTouchStart", "wait 0.1");
        // The facing is taken before release, because the release speed is checked as 800 times
        // its x part.
        Vector3 up = Player.transform.up;
        Run("send Gameplay onTouchEnd", "wait 0.05");
        Assert.Null(Player.transform.parent);
        Assert.Null(GameObject.Find("Rope"));
        Assert.Equal(up.x * 800, Player.rigidbody2D.velocity.x, 1);
        Assert.Contains("sound: AfterCircleMoveSound plays", Printed);
    }

    [Fact]
    public void Crossing_a_score_line_adds_one_point_once_and_raises_the_difficulty()
    {
        // Starting from 9, one crossing gives 10, which under the every-ten rule raises gears to
        // 4.
        Constant.score = 9;
        Run("send Gameplay init", "wait 0.25");
        Assert.Equal(10, Constant.score);
        Assert.Equal("10", Text("ScoreText"));
        Assert.Equal(4, Constant.noOfGears);
        // The crossed line's collider ends up disabled, which keeps the point from being added
        // twice.
        Assert.False(Find<Collider2D>("ScoreLine").enabled);
    }

    [Fact]
    public void Entering_a_section_adds_the_next_one_above_with_gears_clouds_and_the_next_colour()
    {
        Run("wait 0.1");
        // The scene starts with sections at 0 and 800, 3 free gears above 400 and 6 clouds, and
        // the second background takes colorB.
        Assert.Equal(new float[] { 0, 800 }, All("Section").Select(s => s.transform.position.y));
        Assert.Equal(3, All("Gear").Count(g => g.transform.parent == null && g.transform.position.y > 400));
        Assert.Equal(6, All("Cloud").Length);
        Color[] colours = All("Background").Select(b => b.GetComponent<tk2dSprite>().color).ToArray();
        Assert.Equal(GameObject.Find("Background").GetComponent<DunamicColorBackground>().colorB, colours[1]);
        // Putting the player at 500, inside the upper section, is expected to add a third section
        // at 1600.
        Player.transform.position = new Vector3(0, 500, 0);
        Run("wait 0.1");
        Assert.Equal(new float[] { 0, 800, 1600 }, All("Section").Select(s => s.transform.position.y));
    }

    [Fact]
    public void Sections_far_below_the_player_lose_their_gears_then_go()
    {
        Run("wait 0.1");
        // At 1750 two sections remain but they have no clouds or free gears; at 4150 no section is
        // left.
        Player.transform.position = new Vector3(0, 1750, 0);
        Run("wait 0.1");
        Assert.Equal(2, All("Section").Length);
        Assert.Empty(All("Cloud"));
        Assert.DoesNotContain(All("Gear"), g => g.transform.parent == null);
        Player.transform.position = new Vector3(0, 4150, 0);
        Run("wait 0.1");
        Assert.Empty(All("Section"));
    }

    [Fact]
    public void Hitting_a_gear_ends_the_run_once_then_the_body_sinks_and_the_game_over_screen_opens()
    {
        Run("send Gameplay init");
        // The player is placed just under the scene gear at (-100, -50), which ends the run.
        Player.transform.position = new Vector3(-100, -80, 0);
        Run("wait 0.05");
        Assert.True(Constant.gameOver);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, 0));
        // A second call must leave the fail count at 1, so the failure is counted only once.
        Player.GameOverScreen(false);
        Assert.Equal(1, PlayerPrefs.GetInt(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, 0));
        Assert.Equal(1, AchievementController.A_NO_OF_TIME_SESSION_VALUE);
        Assert.Contains("sound: HitWheelSound plays\nsound: DieSound plays", Printed.Replace("\r", ""));
        // The game over screen is expected between 1.7 and 2.0 seconds, by which time the player
        // and the camera have sunk below -780 and -600.
        Run("wait 1.7");
        Assert.Null(GameObject.Find("GameOverScreen"));
        Run("wait 0.3");
        Assert.NotNull(GameObject.Find("GameOverScreen"));
        Assert.True(At("Player").y < -780);
        Assert.True(At("tk2dCamera").y < -600);
        Assert.Contains("sound: OverSound plays", Printed);
    }

    [Fact]
    public void A_wall_ends_the_run_only_while_not_hooked()
    {
        Run("send Gameplay init", "send Gameplay onTouchStart", "wait 0.3");
        // While hooked, being placed at x -245 must not end the run; after release, x 245 does end
        // it and also disables the right wall's collider.
        Player.transform.position = new Vector3(-245, -50, 0);
        Run("wait 0.05");
        Assert.False(Constant.gameOver);
        Player.transform.position = new Vector3(150, -250, 0);
        Run("send Gameplay onTouchEnd", "wait 0.05");
        Player.transform.position = new Vector3(245, -250, 0);
        Run("wait 0.05");
        Assert.True(Constant.gameOver);
        Assert.False(Find<Collider2D>("RightWall").enabled);
        Run("wait 4");
        Assert.NotNull(GameObject.Find("GameOverScreen"));
    }

    [Fact]
    public void Dropping_2500_below_a_section_ends_the_run()
    {
        Run("send Gameplay init", "wait 0.1");
        Player.transform.position = new Vector3(0, -1750, 0);
        Run("wait 0.05");
        Assert.True(Constant.gameOver);
    }

    [Fact]
    public void Game_over_screen_saves_the_best_counts_up_and_reports_after_a_delay()
    {
        PlayerPrefs.SetInt(Constant.ScoreKey, 40);
        PlayerPrefs.SetInt(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, 10);
        Constant.score = 55;
        Constant.TIME_ON_BUILDING = 61;
        AchievementController.A_NO_OF_TIME_SESSION_VALUE = 5;
        // With a best of 40, a score of 55, 61 seconds on the building and 5 sessions, the shown
        // score is still counting up at 0.7 seconds.
        Run("send Gameplay activateGameOver", "wait 0.7");
        Assert.InRange(int.Parse(Text("GameOverScore")), 1, 54);
        Assert.False(SignedIn);
        // A leaderboard press before sign-in only signs in; once the reports are done, the same
        // press shows the leaderboard with 55.
        Run("send GameOverScreen onLeaderBoardPressed");
        Assert.True(SignedIn);
        Assert.DoesNotContain("play games: leaderboard", Printed);
        Run("wait 1");
        Assert.Equal("55", Text("GameOverScore"));
        Assert.Equal("55", Text("GameOverBest"));
        Assert.Equal(55, PlayerPrefs.GetInt(Constant.ScoreKey, 0));
        // The first game over shows no interstitial; the expected unlocks are fifty and thirty
        // score, five sessions, one minute and ten fails, in the order Achieved returns them.
        Assert.DoesNotContain("ads: interstitial shown", Printed);
        Assert.Equal(0, Constant.TIME_ON_BUILDING);
        Assert.Equal(new[] { AchievementController.A_FIFTY_SCORE, AchievementController.A_FIVE_TIME_SESSION, AchievementController.A_ONE_MINT_PLAY_TIME,
            AchievementController.A_TEN_PLAYER_DESTROY, AchievementController.A_THIRTY_SCORE }, Achieved());
        Run("send GameOverScreen onLeaderBoardPressed");
        Assert.Contains("play games: leaderboard LEADERBOARD_ID_PLACEHOLDER: 55", Printed);

        int signIns = Printed.Split('\n').Count(l => l.Trim() == "SignIn");
        // Retry reloads the scene with score 0 and sessionCount 1; the next game over shows an
        // interstitial and adds no SignIn line.
        Run("send GameOverScreen onRetryPressed");
        Assert.Equal("GamePlayScene", Engine.Scene);
        Assert.Equal(0, Constant.score);
        Assert.Equal(1, Constant.sessionCount);
        Run("send Gameplay activateGameOver", "wait 1.7");
        Assert.Contains("ads: interstitial shown", Printed);
        Assert.Equal(signIns, Printed.Split('\n').Count(l => l.Trim() == "SignIn"));
        Run("key escape");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void Pause_freezes_the_run_and_the_time_on_the_building_and_shows_the_panel_again_resumes()
    {
        // Before init the time on the building stays 0; while paused, both the player and that
        // counter hold still for a full second.
        Run("wait 0.2");
        Assert.Equal(0, Constant.TIME_ON_BUILDING);
        Run("send Gameplay init", "wait 0.2", "send HUD onPauseButtonPressed");
        Vector3 held = At("Player");
        float onBuilding = Constant.TIME_ON_BUILDING;
        Run("wait 1");
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal(held, At("Player"));
        Assert.Equal(onBuilding, Constant.TIME_ON_BUILDING);
        Run("send HUD onPauseButtonPressed", "wait 0.1");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.NotEqual(held, At("Player"));
        Assert.True(Constant.TIME_ON_BUILDING > onBuilding);
    }

    [Fact]
    public void Time_on_the_building_is_not_counted_while_the_app_is_in_the_background()
    {
        // Putting the app in the background stops the counter just as the pause button does, and
        // resuming restarts it.
        Run("send Gameplay init", "send Gameplay onTouchStart", "wait 0.2", "app pause");
        float onBuilding = Constant.TIME_ON_BUILDING;
        Run("wait 1");
        Assert.Equal(onBuilding, Constant.TIME_ON_BUILDING);
        Run("app resume", "wait 0.1");
        Assert.True(Constant.TIME_ON_BUILDING > onBuilding);
    }

    [Fact]
    public void Home_from_the_pause_panel_resumes_and_opens_the_menu()
    {
        // Going home from the pause panel must leave timeScale at 1 and isPausedVar false once
        // MainMenu is reached.
        Run("send HUD onPauseButtonPressed", "send HUD onHomePressed");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Constant.isPausedVar);
    }

    [Fact]
    public void Each_sound_call_plays_its_clip_and_none_plays_while_muted()
    {
        SoundManager sounds = Find<SoundManager>("SoundsManager");
        // Each of the eight calls must print one sound line naming its clip, in call order; once
        // mute is set, running them again adds nothing to Printed.
        Action all = sounds.FirstTapSound;
        all += sounds.CircleMoveSoundStart;
        all += sounds.PlayerHitToWheel;
        all += sounds.PlayerDieSound;
        all += sounds.OverSound;
        all += sounds.afterCircleMoveSoundStart;
        all += sounds.catchHookSoundStart;
        all += sounds.PlayerDieSound2;
        all();
        Assert.Equal(new[] { "FirstTapSound", "CircleMoveSound", "HitWheelSound", "DieSound", "OverSound", "AfterCircleMoveSound", "HookSound", "DieSound2" },
            Printed.Split('\n').Where(l => l.StartsWith("sound:")).Select(l => l.Split(' ')[1]));
        Constant.mute = true;
        int printed = Printed.Length;
        all();
        Assert.Equal(printed, Printed.Length);
    }
}

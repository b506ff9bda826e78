/*
 * Pins down the numbers that the game rules rest on: achievement thresholds, how a touch picks a
 * gear to hook and how fast it spins it, how sections place gears and clouds and cycle colours,
 * how difficulty grows with score, and how the best score is kept. Achievement checks go through
 * Unlocked, which activates the platform and authenticates before each report and returns ids that
 * are compared as sorted lists. The hook and layout tests reload GamePlayScene and then read
 * positions of live objects.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RulesTests : GameTest
{
    /// <summary>
    /// Authenticates with an empty callback before running report, and returns the achieved ids
    /// that the callers compare with sorted expected lists.
    /// </summary>
    static string[] Unlocked(Action report)
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ok => { });
        report();
        return Achieved();
    }

    [Fact]
    public void Achievement_tiers_are_cumulative_from_each_boundary()
    {
        string[] score = { AchievementController.A_THIRTY_SCORE, AchievementController.A_FIFTY_SCORE, AchievementController.A_SEVENTY_FIVE_SCORE,
            AchievementController.A_HUNDRED_SCORE, AchievementController.A_TWOHUNDRED_SCORE, AchievementController.A_FIVEHUNDRED_SCORE };
        // Each row is a score followed by indexes into score: 29 unlocks nothing, 30 unlocks only
        // the thirty tier, and each higher boundary adds one more, so 500 unlocks all six.
        int[][] scoreTiers = { new[] { 29 }, new[] { 30, 0 }, new[] { 50, 0, 1 }, new[] { 75, 0, 1, 2 }, new[] { 100, 0, 1, 2, 3 },
            new[] { 200, 0, 1, 2, 3, 4 }, new[] { 500, 0, 1, 2, 3, 4, 5 } };
        foreach (int[] t in scoreTiers)
            Assert.Equal(t.Skip(1).Select(i => score[i]).OrderBy(x => x), Unlocked(() => AchievementController.UnlockAchievementsForScoreUpdate(t[0])));
        Tiers(new[] { 9, 10, 50, 100, 500 }, v => AchievementController.UnlockAchievementsForLevelFail(v), AchievementController.A_TEN_PLAYER_DESTROY,
            AchievementController.A_FIFTY_PLAYER_DESTROY, AchievementController.A_HUNDRED_PLAYER_DESTROY, AchievementController.A_FIVE_HUNDRED_PLAYER_DESTROY);
        Tiers(new[] { 4, 5, 10, 25, 50 }, v => AchievementController.UnlockAchievementsForSession(v), AchievementController.A_FIVE_TIME_SESSION,
            AchievementController.A_TEN_TIME_SESSION, AchievementController.A_TWENTY_FIFE_TIME_SESSION, AchievementController.A_FIFTY_TIME_SESSION);
        Tiers(new[] { 59, 60, 120, 300 }, v => AchievementController.UnlockAchievementsTimeStay(v), AchievementController.A_ONE_MINT_PLAY_TIME,
            AchievementController.A_TWO_MINT_PLAY_TIME, AchievementController.A_FIVE_MINT_PLAY_TIME);
        // With no Authenticate call, neither the score report nor saveLeaderboard is expected to
        // record any achievement.
        PlayGamesPlatform.Activate();
        AchievementController.UnlockAchievementsForScoreUpdate(500);
        AchievementController.saveLeaderboard(500);
        Assert.Empty(Achieved());
    }

    /// <summary>values[0] is just under the first tier; values[i] reaches tier i and all below it.</summary>
    static void Tiers(int[] values, Action<int> report, params string[] tiers)
    {
        // For example, level fails of 9 unlock nothing, 10 unlocks the ten tier, and 500 unlocks
        // all four.
        for (int i = 0; i < values.Length; i++)
            Assert.Equal(tiers.Take(i).OrderBy(x => x), Unlocked(() => report(values[i])));
    }

    /// <summary>
    /// Reloads the scene, puts the player at playerY and a gear tagged Gear gearDistance straight
    /// below it, then touches and waits 0.05 seconds.
    /// </summary>
    static CircleEnemy HookFrom(float playerY, float gearDistance)
    {
        Load("GamePlayScene");
        Player.transform.position = new Vector3(0, playerY, 0);
        CircleEnemy gear = Make<CircleEnemy>("TestGear", 0, playerY - gearDistance);
        gear.tag = "Gear";
        gear.gameObject.AddComponent<CircleCollider2D>().radius = 5;
        Run("send Gameplay onTouchStart", "wait 0.05");
        // Returns the CircleEnemy the player got parented to, or null when the touch hooked
        // nothing.
        return Player.transform.parent == null ? null : Player.transform.parent.GetComponent<CircleEnemy>();
    }

    [Fact]
    public void Hook_takes_the_nearest_gear_past_50_within_300_and_spins_it_by_distance()
    {
        // With the test gear only 40 below, the hook is expected to skip it and take the scene
        // gear at (-100, -50) instead, spun at speed 4.
        CircleEnemy hooked = HookFrom(-250, 40);
        Assert.Equal(new Vector3(-100, -50, -6), hooked.transform.position);
        Assert.Equal(4, hooked.rotationSpeed);
        // At 120 below the test gear is taken and spun at 5; with rotationOfGears at 1, a gear 80
        // below spins at 7.
        Assert.Equal("TestGear", HookFrom(-250, 120).name);
        Assert.Equal(5, HookFrom(-250, 120).rotationSpeed);
        Constant.rotationOfGears = 1;
        Assert.Equal(7, HookFrom(-250, 80).rotationSpeed);
        // A gear 310 below is out of range, so nothing is hooked.
        Assert.Null(HookFrom(-700, 310));
    }

    [Fact]
    public void Section_layouts_give_each_row_its_own_x_and_alternate()
    {
        Load("GamePlayScene");
        ParallexBG prefab = Find<SpawnManager>("SpawnManager").parallexBG;
        // For each gear count from 3 to 7 a section is built twice, once with parallexChange true
        // at y 5000 * gears and once with it false 2000 higher; the windows of 400 around each y
        // therefore never overlap.
        for (int gears = 3; gears <= 7; gears++)
        {
            float[][] xs = new float[2][];
            foreach (bool change in new[] { true, false })
            {
                float y = 5000 * gears + (change ? 0 : 2000);
                Constant.noOfGears = gears;
                ParallexBG.parallexChange = change;
                ParallexBG section = (ParallexBG)UnityEngine.Object.Instantiate(prefab);
                section.transform.position = new Vector3(0, y, 10);
                section.spawningCircles();
                for (int i = 0; i < 8; i++) Engine.Step();
                Vector3[] spots = Engine.ActiveObjects.Where(g => g.name == "Gear" && Math.Abs(g.transform.position.y - y) < 400)
                    .Select(g => g.transform.position).ToArray();
                // Rows equal the gear count except above 6, so 7 gears give 3 rows; each row needs
                // its own x and its own y within -200 to 200, plus two clouds.
                int rows = gears > 6 ? 3 : gears;
                Assert.Equal(rows, spots.Length);
                Assert.Equal(rows, spots.Select(p => p.x).Distinct().Count());
                Assert.Equal(rows, spots.Select(p => p.y).Distinct().Count());
                Assert.All(spots, p => Assert.InRange(p.x, -200, 200));
                Assert.Equal(rows * 2, Engine.ActiveObjects.Count(g => g.name == "Cloud" && Math.Abs(g.transform.position.y - y) < 400));
                xs[change ? 0 : 1] = spots.Select(p => p.x).OrderBy(x => x).ToArray();
            }
            // For 3 to 6 gears the two parallexChange settings must give different x sets; at 7
            // they may match.
            if (gears <= 6) Assert.NotEqual(xs[0], xs[1]);
        }
    }

    [Fact]
    public void Section_colours_run_a_to_f_then_wrap()
    {
        // The six palette entries are distinct reds from 0 to 0.5, so any colour on a sprite shows
        // which field it came from.
        Color[] palette = Enumerable.Range(0, 6).Select(i => new Color(i / 10f, 0, 0)).ToArray();
        DunamicColorBackground[] backgrounds = Enumerable.Range(0, 8).Select(i =>
        {
            DunamicColorBackground b = Make<DunamicColorBackground>("Background" + i);
            b.gameObject.AddComponent<tk2dSprite>();
            b.colorA = palette[0]; b.colorB = palette[1]; b.colorC = palette[2];
            b.colorD = palette[3]; b.colorE = palette[4]; b.colorF = palette[5];
            return b;
        }).ToArray();
        // After one step the eight backgrounds are expected to read A to F and then A and B, so
        // each new background takes the next colour and the seventh wraps back to A.
        Engine.Step();
        Assert.Equal(palette.Concat(palette.Take(2)), backgrounds.Select(b => b.GetComponent<tk2dSprite>().color));
    }

    [Fact]
    public void Difficulty_steps_every_ten_points_within_its_bounds_and_reset_puts_back_the_start()
    {
        // Every 10 points add one gear up to 6, 0.5 rotation and -0.05 size: at 30 that gives 6,
        // 1.5 and -0.15, and at 50 the gears stay at 6 and the size is held at -0.2 while rotation
        // reaches 2.5.
        foreach (var (score, gears, speed, size) in new[] { (9, 3, 0f, 0f), (10, 4, 0.5f, -0.05f), (30, 6, 1.5f, -0.15f), (50, 6, 2.5f, -0.2f) })
        {
            Constant.score = score;
            Utils.updateGearsValues();
            Assert.Equal(gears, Constant.noOfGears);
            Assert.Equal(speed, Constant.rotationOfGears, 3);
            Assert.Equal(size, Constant.sizeOfGears, 3);
        }
        // resetValues is expected to clear isTaped, isPausedVar and ColorNumber and restore 3
        // gears with zero rotation and size, while leaving gameOver, mute, score (still 50 from
        // the loop) and TIME_ON_BUILDING as they were.
        Constant.isTaped = Constant.isPausedVar = Constant.gameOver = Constant.mute = true;
        Constant.ColorNumber = 4;
        Constant.TIME_ON_BUILDING = 12;
        Utils.resetValues();
        Assert.False(Constant.isTaped || Constant.isPausedVar);
        Assert.Equal(3, Constant.noOfGears);
        Assert.Equal(0, Constant.rotationOfGears);
        Assert.Equal(0, Constant.sizeOfGears);
        Assert.Equal(0, Constant.ColorNumber);
        Assert.True(Constant.gameOver && Constant.mute);
        Assert.Equal(50, Constant.score);
        Assert.Equal(12, Constant.TIME_ON_BUILDING);
    }

    [Fact]
    public void Best_score_is_kept_when_not_beaten()
    {
        // A stored best of 40 against a score of 30 must stay 40, with the screen showing 30 and
        // 40.
        PlayerPrefs.SetInt(Constant.ScoreKey, 40);
        Constant.score = 30;
        Load("GamePlayScene");
        Run("send Gameplay activateGameOver", "wait 1.5");
        Assert.Equal(40, PlayerPrefs.GetInt(PreferencesManager.key_score, 0));
        Assert.Equal("30", Text("GameOverScore"));
        Assert.Equal("40", Text("GameOverBest"));
    }
}

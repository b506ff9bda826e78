/*
 * Checks single components built on bare game objects, mostly without loading a scene, by stepping
 * the engine and then asserting angles, colours, alpha, positions, scores or printed log lines. A
 * test sets the public fields a component reads, advances with Frames, Touch or Engine.Step, and
 * asserts on the result. Several tests write static Constant flags such as gameOver,
 * startHightlight or gameInPauseState partway through, so the asserts that follow depend on the
 * component picking up that flag on the next steps. The expected values treat 60 frames as one
 * second, so 30 frames is half of a one-second tween.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 to 20: components that no host scene holds, set up on their own.</summary>
public class PiecesTests : GameTest
{
    /// <summary>
    /// Steps the engine count times in a row; a count of zero or less steps nothing.
    /// </summary>
    static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(); }

    /// <summary>
    /// Unity reports euler angles in 0 to 360, so a small turn the negative way reads near 360
    /// rather than as a negative number.
    /// </summary>
    static float Z(Component c) { return c.transform.rotation.eulerAngles.z; }

    [Fact]
    public void Gears_spin_until_game_over_and_their_score_line_and_rope_keep_or_go()
    {
        CircleEnemy gear = Make<CircleEnemy>("Gear");
        gear.rotationSpeed = 3;
        GearCollider line = Make<GearCollider>("ScoreLine");
        line.transform.SetParent(gear.transform);
        Line rope = Make<Line>("Rope");
        // With rotationSpeed 3 the gear is expected to turn 3 degrees a frame, so two frames read
        // 6 when isClockWise is true and 360 - 6 = 354 otherwise.
        Frames(2);
        Assert.Equal(gear.isClockWise ? 6 : 354, Z(gear), 1);
        // The score line is a child of the gear, yet its world angle is expected to stay 0 while
        // the parent turns.
        Assert.Equal(0, Z(line), 1);
        Assert.NotNull(GameObject.Find("Rope"));
        // Once gameOver is set, two more frames must leave the gear at the same angle, and the
        // rope object must be gone.
        Constant.gameOver = true;
        Frames(2);
        Assert.Equal(gear.isClockWise ? 6 : 354, Z(gear), 1);
        Assert.Null(GameObject.Find("Rope"));
    }

    [Fact]
    public void Colour_boxes_take_one_of_their_six_colours_at_random()
    {
        DunamicColorBox box = Make<DunamicColorBox>("Box");
        box.gameObject.AddComponent<tk2dSprite>();
        box.colorA = new Color(1, 0, 0);
        box.colorF = new Color(0, 0, 1);
        Color[] colours = { box.colorA, box.colorB, box.colorC, box.colorD, box.colorE, box.colorF };
        Frames(1);
        // colorCountRandom is used as an index 0 to 5 into the six colour fields in A to F order;
        // only A and F are set, so the check compares with whichever entry was picked rather than
        // a fixed colour.
        Assert.InRange(box.colorCountRandom, 0, 5);
        Assert.Equal(colours[box.colorCountRandom], box.GetComponent<tk2dSprite>().color);
    }

    [Fact]
    public void Fades_swing_alpha_between_0_and_1_and_the_self_fade_only_while_highlighting()
    {
        TextMesh text = Make<TextMesh>("Text");
        text.gameObject.AddComponent<FadeInAndOutAnimation>();
        tk2dSprite sprite = Make<tk2dSprite>("Sprite");
        FadeInAndOutAnimation_Tk2dSprite fade = sprite.gameObject.AddComponent<FadeInAndOutAnimation_Tk2dSprite>();
        tk2dSprite self = Make<tk2dSprite>("Self");
        self.gameObject.AddComponent<FadeInAndOutAnimation_Tk2dSpriteSelf>();
        // After 30 frames the text and sprite fades are expected near half alpha, while the self
        // fade stays fully opaque because startHightlight is still false.
        Frames(30);
        Assert.Equal(0.5f, text.color.a, 1);
        Assert.Equal(0.5f, sprite.color.a, 1);
        Assert.Equal(1, self.color.a);
        // Sixty more frames bring the text back to about 0.5, so the swing passes that value at
        // both 30 and 90 frames.
        Frames(60);
        Assert.Equal(0.5f, text.color.a, 1);
        // setOrignal followed by one frame is expected to put the sprite back near full alpha.
        fade.setOrignal();
        Frames(1);
        Assert.True(sprite.color.a > 0.9f);
        // Setting startHightlight lets the self fade start, and 30 frames later it is near half
        // alpha like the others were.
        Constant.startHightlight = true;
        Frames(30);
        Assert.Equal(0.5f, self.color.a, 1);
    }

    [Fact]
    public void Highlight_boxes_light_the_box_for_the_given_value_for_some_seconds()
    {
        HighlightBoxs boxes = Make<HighlightBoxs>("Boxes");
        boxes.seconds = 0.5f;
        FadeInAndOutAnimation_Tk2dSpriteSelf[] lights = Enumerable.Range(0, 8).Select(i =>
        {
            tk2dSprite s = Make<tk2dSprite>("Light" + i);
            // The lights start inactive, so after setHightlighted the only active one is the light
            // that was chosen.
            s.gameObject.SetActive(false);
            return s.gameObject.AddComponent<FadeInAndOutAnimation_Tk2dSpriteSelf>();
        }).ToArray();
        boxes.h0 = lights[0]; boxes.h1 = lights[1]; boxes.h2 = lights[2]; boxes.h3 = lights[3];
        boxes.h4 = lights[4]; boxes.h5 = lights[5]; boxes.h6 = lights[6]; boxes.h7 = lights[7];
        // A value of 60 is expected to pick h5, named Light5; no other value is checked here.
        boxes.setHightlighted(60);
        Frames(1);
        Assert.Equal(new[] { "Light5" }, Engine.ActiveObjects.Where(g => g.name.StartsWith("Light")).Select(g => g.name));
        // With seconds at 0.5, 30 frames are expected to switch the light off again;
        // GameObject.Find skips inactive objects and so returns null.
        Frames(30);
        Assert.Null(GameObject.Find("Light5"));
    }

    [Fact]
    public void Scale_pulse_and_steady_spin()
    {
        ScaleUpDownAnimationDone pulse = Make<ScaleUpDownAnimationDone>("Pulse");
        UIRotate spin = Make<UIRotate>("Spin");
        // Both bounds start at 1, so they only move if the scale goes under or over 1; x feeds the
        // minimum and y the maximum, which assumes the pulse scales both axes alike.
        float least = 1, most = 1;
        for (int i = 0; i < 120; i++)
        {
            Frames(1);
            least = System.Math.Min(least, pulse.transform.localScale.x);
            most = System.Math.Max(most, pulse.transform.localScale.y);
        }
        // Over 120 frames the pulse is expected to reach exactly 0.9 and 1.1, to three places.
        Assert.Equal(0.9f, least, 3);
        Assert.Equal(1.1f, most, 3);
        // In the same 120 frames UIRotate is expected to reach 20 degrees.
        Assert.Equal(20, Z(spin), 1);
    }

    [Fact]
    public void Tweened_pieces_rock_swing_and_loop()
    {
        RotateObject rocker = Make<RotateObject>("Rocker");
        // The rocker tweens toward 90 over one second: 45 at 30 frames, 90 at 60, and 45 again at
        // 90, so it swings back.
        rocker.zValue = 90;
        rocker.time = 1;
        // The block starts at x 200 and reads -15 at 30 frames, -230 at 60 and -15 at 90; -15 is
        // the midpoint of 200 and -230, so it runs to -230 and back over one-second legs.
        MoveEnmy block = Make<MoveEnmy>("Block", 200, 0);
        block.time = 1;
        // The mover runs from a start at 0 to an end at 100 in one second, so it is expected at 50
        // after 30 frames and back near the start by 90.
        SampleMovementScript mover = Make<SampleMovementScript>("Mover", 0, 0);
        mover.startPos = new GameObject("Start").transform;
        mover.endPos = new GameObject("End").transform;
        mover.endPos.position = new Vector3(100, 0, 0);
        mover.movingTimeIntial = 1;
        Frames(30);
        Assert.Equal(45, Z(rocker), 1);
        Assert.Equal(-15, block.transform.localPosition.x, 0);
        Assert.Equal(50, mover.transform.localPosition.x, 0);
        Frames(30);
        Assert.Equal(90, Z(rocker), 1);
        Assert.Equal(-230, block.transform.localPosition.x, 0);
        Frames(30);
        Assert.Equal(45, Z(rocker), 1);
        Assert.Equal(-15, block.transform.localPosition.x, 0);
        Assert.InRange(mover.transform.localPosition.x, 0, 10);
        // After those passes movingTimeIntial is expected to read 6 instead of the 1 it was given.
        Assert.Equal(6, mover.movingTimeIntial);
        // Both speed setters are called with null as the first argument; the new time of 4 must
        // reach the rocker's iTween and every iTween on the block.
        rocker.setSpeed(null, 4);
        block.setBarEnemySpeed(null, 4);
        Assert.Equal(4, rocker.GetComponent<iTween>().time);
        Assert.All(block.GetComponents<iTween>(), t => Assert.Equal(4, t.time));
        // Hiding the block makes GameObject.Find return null, because Find only sees active
        // objects.
        block.setBarEnemyVisibility(block.gameObject, false);
        Assert.Null(GameObject.Find("Block"));
    }

    [Fact]
    public void Parallax_scrolls_its_texture_waits_while_paused_and_eases_to_a_stop()
    {
        ParallexHandler scroller = Make<ParallexHandler>("Scroller");
        Material material = scroller.gameObject.AddComponent<Renderer>().material;
        // Sixty frames are expected to move the texture offset to -0.5.
        Frames(60);
        Assert.Equal(-0.5f, material.textureOffset.x, 2);
        // pauseResumeGame toggles: the first call holds the offset still for 30 frames, and the
        // second call lets it run again.
        Constant.pauseResumeGame();
        Frames(30);
        Assert.Equal(-0.5f, material.textureOffset.x, 2);
        Constant.pauseResumeGame();
        // stopParallax is expected to ease SPEED down below 0.01 within 600 frames rather than
        // stop at once; after stopMovement the offset must not change at all.
        scroller.stopParallax();
        Frames(600);
        Assert.True(scroller.SPEED < 0.01f);
        scroller.stopMovement();
        float held = material.textureOffset.x;
        Frames(10);
        Assert.Equal(held, material.textureOffset.x);
    }

    [Fact]
    public void Fire_rises_and_scores_on_a_prop_and_falling_pieces_go_when_they_hit_the_player()
    {
        HUD hud = Make<HUD>("HUD");
        hud.scoretxt = Make<TextMesh>("ScoreText");
        // The fire is placed under the prop and the falling pieces above the player, so within six
        // frames each has to move into contact; the fire must score exactly one point, with the
        // HUD text matching.
        Prop prop = Make<Prop>("Prop", 0, 100);
        prop.touchAnimation = new GameObject("Landing");
        prop.gameObject.AddComponent<tk2dSprite>();
        prop.gameObject.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        Make<Fire>("Fire", 0, 0).gameObject.AddComponent<SphereCollider>().radius = 10;
        Make<GamePlayer>("GamePlayer", 0, -100).gameObject.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        Make<FireEnemy>("FireEnemy", 0, 0).gameObject.AddComponent<SphereCollider>().radius = 10;
        Make<HealthDrop>("HealthDrop", 0, 0).gameObject.AddComponent<SphereCollider>().radius = 10;
        Star star = Make<Star>("Star", 0, 0);
        Frames(6);
        Assert.Equal(1, Constant.score);
        Assert.Equal("1", hud.scoretxt.text);
        Assert.Null(GameObject.Find("Fire"));
        Assert.Null(GameObject.Find("FireEnemy"));
        Assert.Null(GameObject.Find("HealthDrop"));
        // While gameInPauseState is set the star's y must not change over 5 frames; once it is
        // cleared, the star is expected to be removed within 40 frames.
        Constant.gameInPauseState = true;
        float y = star.transform.position.y;
        Frames(5);
        Assert.Equal(y, star.transform.position.y);
        Constant.gameInPauseState = false;
        Frames(40);
        Assert.Null(GameObject.Find("Star"));
    }

    [Fact]
    public void Props_fall_stop_stack_and_land_on_the_bottom_line_once()
    {
        GameObject bottom = new GameObject("Bottom");
        bottom.transform.position = new Vector3(0, -300, 0);
        bottom.AddComponent<BottomLine>();
        bottom.AddComponent<BoxCollider2D>().size = new Vector2(400, 10);
        PropBottom reacts = bottom.AddComponent<PropBottom>();
        Prop lower = FallingProp("Lower", -250), upper = FallingProp("Upper", 0);
        lower.MaxY = -1000;
        upper.MaxY = 50;
        // setSpeed(500) is expected to leave speed at 600, not 500.
        upper.setSpeed(500);
        Assert.Equal(600, upper.speed);
        // Within 10 frames the lower prop must stop at the bottom line's y of -300, play its
        // landing, and turn off the bottom's collider, which matches landing only once; the upper
        // prop must stop too.
        Frames(10);
        Assert.Equal(0, lower.speed);
        Assert.Equal(-300, lower.transform.position.y);
        Assert.Contains("animation: LowerLanding plays", Printed);
        Assert.False(bottom.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0, upper.speed);
        // The upper prop then gets its speed back and a MaxY far below, so it falls onto the lower
        // prop and is expected to stop at -245 instead of reaching -300.
        upper.speed = 600;
        upper.MaxY = -1000;
        Frames(30);
        Assert.Equal(0, upper.speed);
        Assert.Equal(-245, upper.transform.position.y);
        Assert.Null(GameObject.Find("LowerLanding"));
    }

    /// <summary>
    /// Builds a prop at (0, y) with speed 300, a kinematic Rigidbody2D, a 50 by 50 BoxCollider2D,
    /// and a landing object carrying a tk2dSpriteAnimator; the landing object is named after the
    /// prop, as the log and Find checks expect.
    /// </summary>
    static Prop FallingProp(string name, float y)
    {
        Prop prop = Make<Prop>(name, 0, y);
        prop.speed = 300;
        prop.touchAnimation = new GameObject(name + "Landing");
        prop.touchAnimation.AddComponent<tk2dSpriteAnimator>();
        prop.gameObject.AddComponent<tk2dSprite>();
        prop.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        prop.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
        return prop;
    }

    [Fact]
    public void Box_top_logs_the_player_entering()
    {
        // The scene is loaded so that a player exists; a BoxTop placed at y -250 is expected to
        // log its trigger entry on the first frame.
        Load("GamePlayScene");
        Make<BoxTop>("BoxTop", 0, -250).gameObject.AddComponent<BoxCollider2D>();
        Frames(1);
        Assert.Contains("OnTriggerEnter2D - BoxTop", Printed);
    }

    [Fact]
    public void Touch_drags_a_piece_after_the_game_started_and_clamps_it_into_the_box_on_release()
    {
        Make<Camera>("tk2dCamera", 0, 0).transform.position = new Vector3(0, 0, -30);
        GamePlayer player = Make<GamePlayer>("GamePlayer", 0, -1000);
        TouchDrag piece = Make<TouchDrag>("Piece", 0, 0);
        piece.player = player;
        piece.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        TouchDragLeft left = Make<TouchDragLeft>("Left", 100, 0);
        left.player = player;
        left.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        Frames(1);
        // The touch lands while isGameStart is false, so the piece must not move.
        Touch(240, 400, true);
        Assert.Equal(0, piece.transform.position.y);
        Touch(240, 400, false);
        // With isGameStart set, a touch at screen (240, 400) lifts the piece to y 100;
        // GetTouchedGameObj then finds it at screen (240, 500), so in this setup the screen point
        // (240, 400) is world (0, 0) and the piece sits 100 above the touch.
        player.isGameStart = true;
        Touch(240, 400, true);
        Assert.Equal(100, piece.transform.position.y);
        Assert.Equal(piece.gameObject, piece.GetTouchedGameObj(new Vector3(240, 500, 0)));
        Touch(240, 400, true);
        Assert.Equal(TouchHandler.ScreenTouchType.TouchLong, piece.TouchType);
        // Dragging to (600, 900) gives world (360, 500), and the piece sits at (360, 600);
        // releasing clamps it to (180, 300) and puts the touch type back to normal.
        Touch(600, 900, true);
        Assert.Equal(new Vector3(360, 600, 0), piece.transform.position);
        Touch(600, 900, false);
        Assert.Equal(new Vector3(180, 300, 0), piece.transform.position);
        Assert.Equal(TouchHandler.ScreenTouchType.TouchNormal, piece.TouchType);
        // Screen (340, 400) is world (100, 0), where Left sits; dragging it to (-200, -200) and
        // releasing clamps it to (-180, -300), the mirror of the previous limit.
        Touch(340, 400, true);
        Touch(-200, -200, true);
        Touch(-200, -200, false);
        Assert.Equal(new Vector3(-180, -300, 0), left.transform.position);
    }

    /// <summary>
    /// Sets the mouse position and the state of button 0, then steps once, so each call is one
    /// frame of input and a press and a release take separate calls.
    /// </summary>
    static void Touch(float x, float y, bool down)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButton0 = down;
        Engine.Step();
    }

    [Fact]
    public void Touch_logger_logs_each_phase()
    {
        Make<TouchDragObject>("Logger");
        // Each phase is given as a single touch with fingerId 2 for one frame.
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended, TouchPhase.Canceled })
        {
            Input.touches = new[] { new Touch { fingerId = 2, phase = phase, position = new Vector2(5, 6), deltaPosition = new Vector2(1, 0) } };
            Frames(1);
        }
        // In the expected log, began, stationary and ended report the position, moved reports
        // deltaPosition, and cancelled reports neither.
        Assert.Equal("New touch detected at position (5.0, 6.0) , index 2\nTouch index 2 has moved by (1.0, 0.0)\n"
            + "Touch index 2 is stationary at position (5.0, 6.0)\nTouch index 2 ended at position (5.0, 6.0)\nTouch index 2 cancelled\n",
            Printed.Replace("\r", ""));
    }

    [Fact]
    public void Debugger_writes_only_in_dev_and_achievement_progress_reads_0_when_unset()
    {
        // Nothing is printed for d until Constant.DEV is set; e adds an Error: prefix.
        Debugger.d("quiet");
        Constant.DEV = true;
        Debugger.d("info");
        Debugger.e("oops");
        Assert.Equal("info\nError: oops\n", Printed.Replace("\r", ""));
        // A key that was never set reads 0, and a key set to 3 reads back 3.
        Assert.Equal(0, PreferencesManager.getAchievementProgress("never"));
        PreferencesManager.setAchievementProgress("fails", 3);
        Assert.Equal(3, PreferencesManager.getAchievementProgress("fails"));
    }
}

/*
 * Builds each scene's objects in code. Register maps the three level names to builder methods that
 * the engine runs when a level loads. Each builder makes objects with Make, adds components and
 * writes their fields directly. GamePlayScene links the objects to one another, turns Gear, Cloud
 * and Section into prefabs that scripts copy, and places one live copy of Section with three gears
 * as the first screen. Order matters there: a prefab is made only after its children exist, and an
 * object is built before any field that points at it is set.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes as the editor would have laid them out: the objects that the game's scripts look up or
/// take in their fields, with the names, tags and values that make the game playable. No game logic.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GamePlayScene", GamePlayScene);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // The position is set after parenting, so x, y and z are relative to the parent when one
        // is given.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static TextMesh Text(string name, GameObject parent)
    {
        TextMesh text = Make(name, parent).AddComponent<TextMesh>();
        // Score texts start out showing 0.
        text.text = "0";
        return text;
    }

    public static void Splash()
    {
        GameObject music = Make("BgMusic");
        music.AddComponent<GameState>();
        music.AddComponent<AudioSource>();
        Make("AchievementController").AddComponent<AchievementController>();
        Make("Splash").AddComponent<SplashScript>();
    }

    public static void MainMenu()
    {
        global::MainMenu menu = Make("MainMenu").AddComponent<global::MainMenu>();
        // The mute button sits at (180, 350) relative to the menu object, which is made at the
        // origin.
        menu.muteBtn = Make("MuteButton", menu.gameObject, 180, 350).AddComponent<tk2dSprite>();
    }

    public static void GamePlayScene()
    {
        // The camera stands at z -30, so its rays, which start at the camera's z and point along
        // +z, pass through everything placed at z 0 or beyond.
        GameObject camera = Make("tk2dCamera", null, 0, 0, -30);
        camera.AddComponent<tk2dCamera>();
        camera.AddComponent<Camera>();
        // The camera follows the player's x, so walls under it could never be touched: they stand
        // at the screen's edges, as tall as any climb.
        foreach (float x in new[] { -250f, 250f })
        {
            // Each wall is 20 wide, so the inner edges stand at -250 + 10 = -240 and 250 - 10 =
            // 240, which are the two edges of the 480-wide screen.
            GameObject wall = Make(x < 0 ? "LeftWall" : "RightWall", null, x, 0, 0);
            wall.tag = "Collider";
            wall.AddComponent<BoxCollider2D>().size = new Vector2(20, 1000000);
        }

        GameObject sounds = Make("SoundsManager");
        sounds.tag = "SoundsManager";
        string[] clips = { "FirstTapSound", "CircleMoveSound", "HitWheelSound", "DieSound", "OverSound", "AfterCircleMoveSound", "HookSound", "DieSound2" };
        // Each clip's index in SoundsArray is its position in this list, and each AudioSource sits
        // on a child of SoundsManager named after its clip.
        sounds.AddComponent<SoundManager>().SoundsArray = clips.Select(n => Make(n, sounds).AddComponent<AudioSource>()).ToArray();

        HUD hud = Make("HUD").AddComponent<HUD>();
        hud.scoretxt = Text("ScoreText", hud.gameObject);
        hud.pausePanel = Make("PausePanel", hud.gameObject);
        // The pause panel, the tutorial and the game-over screen start inactive, so the engine
        // sends them nothing until a script activates them.
        hud.pausePanel.SetActive(false);

        GameObject tutorial = Make("Tutorial");
        tutorial.AddComponent<TutorialScene>();
        tutorial.SetActive(false);

        GameOverScreen over = Make("GameOverScreen").AddComponent<GameOverScreen>();
        over.score = Text("GameOverScore", over.gameObject);
        over.bestScore = Text("GameOverBest", over.gameObject);
        over.gameObject.SetActive(false);

        GameplayController gameplay = Make("Gameplay").AddComponent<GameplayController>();
        gameplay.gameOverScreen = over;
        gameplay.tutorial = tutorial;

        GameObject gear = Make("Gear");
        gear.tag = "Gear";
        CircleEnemy circleEnemy = gear.AddComponent<CircleEnemy>();
        circleEnemy.rotationSpeed = 2;
        gear.AddComponent<tk2dSprite>();
        gear.AddComponent<CircleCollider2D>().radius = 35;
        GameObject scoreLine = Make("ScoreLine", gear);
        scoreLine.tag = "ScoreCollider";
        scoreLine.AddComponent<GearCollider>();
        scoreLine.AddComponent<BoxCollider2D>().size = new Vector2(960, 4);
        // MakePrefab recurses over the children present at the time of the call, so ScoreLine has
        // to be attached first to become part of the prefab.
        Engine.MakePrefab(gear);

        GameObject cloudPrefab = Make("Cloud");
        Cloud cloud = cloudPrefab.AddComponent<Cloud>();
        cloudPrefab.AddComponent<tk2dSprite>();
        Engine.MakePrefab(cloudPrefab);

        // The section keeps references to the Gear and Cloud prefabs; they lie outside any copied
        // section, so copies keep pointing at the prefabs.
        ParallexBG section = Section("Section", circleEnemy, cloud);
        GameObject background = Make("Background", section.gameObject, 0, 0, 1);
        background.AddComponent<tk2dSprite>();
        DunamicColorBackground colors = background.AddComponent<DunamicColorBackground>();
        colors.colorA = new Color(0.95f, 0.45f, 0.4f);
        colors.colorB = new Color(0.95f, 0.7f, 0.3f);
        colors.colorC = new Color(0.5f, 0.8f, 0.4f);
        colors.colorD = new Color(0.3f, 0.7f, 0.8f);
        colors.colorE = new Color(0.45f, 0.5f, 0.9f);
        colors.colorF = new Color(0.75f, 0.45f, 0.85f);
        // Background is added before the section becomes a prefab, so every copy of the section
        // carries its own background.
        Engine.MakePrefab(section.gameObject);

        // This is the one live copy of the section at start, pushed back to z 10.
        ParallexBG first = (ParallexBG)Object.Instantiate(section);
        first.transform.position = new Vector3(0, 0, 10);
        // Each row is one gear's x and y; GetLength(0) counts the three rows.
        float[,] gears = { { -100, -50 }, { 110, 150 }, { -90, 350 } };
        for (int i = 0; i < gears.GetLength(0); i++)
        {
            // Each copy of Gear brings its ScoreLine child with it; the world position is set
            // after parenting and puts the gear at z -6.
            CircleEnemy g = (CircleEnemy)Object.Instantiate(circleEnemy);
            g.transform.SetParent(first.transform);
            g.transform.position = new Vector3(gears[i, 0], gears[i, 1], -6);
        }
        // This section is built fresh, not copied from the prefab, so it has no Background child;
        // it lies at y -800, one screen height below the first section.
        ParallexBG bottom = Section("BottomSection", circleEnemy, cloud);
        bottom.transform.position = new Vector3(0, -800, 10);
        bottom.tag = "BOTTOMLIMMIT";

        GameObject playerObject = Make("Player", null, 0, -250, 0);
        playerObject.tag = "Body";
        Rigidbody2D body = playerObject.AddComponent<Rigidbody2D>();
        body.mass = 10;
        body.gravityScale = 100;
        playerObject.AddComponent<CircleCollider2D>().radius = 15;
        PlayerParent player = playerObject.AddComponent<PlayerParent>();
        player.forceUp = 400000;
        player.tk2dcamera = camera.GetComponent<tk2dCamera>();
        player.gameplayController = gameplay;
        player.lineLeft = Make("Rope", playerObject);
        player.lineLeft.SetActive(false);
        // The arms are mirrored: offsets of -12 and 12 with tilts of 30 and -30 degrees.
        player.face = BodyPart("Face", playerObject, 0, 20, 0);
        player.leftArm = BodyPart("LeftArm", playerObject, -12, 5, 30);
        player.rightArm = BodyPart("RightArm", playerObject, 12, 5, -30);
        player.leftLeg = BodyPart("LeftLeg", playerObject, -6, -18, 0);
        player.rightLeg = BodyPart("RightLeg", playerObject, 6, -18, 0);
        gameplay.player = player;

        // The spawner is built last because the player and the spawner refer to each other, and
        // the player must exist before the spawner's field can point at it.
        SpawnManager spawner = Make("SpawnManager").AddComponent<SpawnManager>();
        spawner.player = player;
        // The spawner gets the section prefab and the live first section.
        spawner.parallexBG = section;
        spawner.preParallexBG = first;
        player.spawnManager = spawner;
    }

    static ParallexBG Section(string name, CircleEnemy gear, Cloud cloud)
    {
        ParallexBG section = Make(name).AddComponent<ParallexBG>();
        section.circleEnemy = gear;
        section.cloud = cloud;
        // A kinematic body with a 480 by 800 box gives each section the size of one screen.
        section.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        section.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(480, 800);
        return section;
    }

    static BodyParts BodyPart(string name, GameObject player, float x, float y, float angle)
    {
        GameObject part = Make(name, player, x, y);
        // Each body part is turned only about z, by the given angle in degrees.
        part.transform.localRotation = Quaternion.Euler(0, 0, angle);
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        return part.AddComponent<BodyParts>();
    }
}

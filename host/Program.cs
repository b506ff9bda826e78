/*
 * Starts the simulated game and then drives it from standard input. Main registers the scenes,
 * fixes the platform, screen size and preferences file, loads Splash and runs one frame. It then
 * hands each line to Run until input ends or the engine quits. Run turns each known command into
 * engine calls: frames stepped, an action handed into one frame, a key held for one frame, a pause
 * notice, or a printout of the active objects.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads the scenes, runs the frames and hands in the commands typed on standard
/// input: wait SECONDS, send OBJECT METHOD, key escape, app pause, app resume, show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.platform = RuntimePlatform.Android;
        // The 480 by 800 screen is the area the Camera stub centres on when it turns screen points
        // into world points.
        Screen.width = 480;
        Screen.height = 800;
        PlayerPrefs.UseFile("playerprefs.txt");
        Application.LoadLevel("Splash");
        Engine.Step();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Runs one command line.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + string.Join(" ", words));
        float seconds;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // Seconds become frames at 60 a second, so wait 1.5 gives 90 Steps and wait 0.005
            // rounds 0.3 down to none; the loop stops early if the game quits.
            for (int frames = (int)Math.Round(seconds * 60); frames > 0 && !Engine.Quit; frames--) Engine.Step();
        }
        else if (words[0] == "send" && words.Length == 3)
        {
            // The action runs inside the frame, after pending Start calls and before physics and
            // Update.
            Engine.Step(() =>
            {
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no active object named " + words[1]);
                else target.SendMessage(words[2]);
            });
        }
        else if (words[0] == "key" && words.Length == 2 && words[1] == "escape")
        {
            // Step clears keyUp at its end, so escape is seen during exactly one frame.
            Input.keyUp = KeyCode.Escape;
            Engine.Step();
        }
        else if (words[0] == "app" && words.Length == 2 && (words[1] == "pause" || words[1] == "resume"))
        {
            Engine.ApplicationPause(words[1] == "pause");
        }
        else if (words[0] == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine("unknown command: " + string.Join(" ", words));
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        foreach (GameObject go in Engine.ActiveObjects)
        {
            Transform t = go.transform;
            string line = string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F0}, {2:F0}) rot {3:F0}", go.name, t.position.x, t.position.y, t.rotation.eulerAngles.z);
            if (t.parent != null) line += " in " + t.parent.name;
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null) line += " text \"" + text.text + "\"";
            tk2dSprite sprite = go.GetComponent<tk2dSprite>();
            if (sprite != null) line += " sprite " + (sprite.spriteName ?? "-") + " " + sprite.color;
            Console.WriteLine(line);
        }
    }
}

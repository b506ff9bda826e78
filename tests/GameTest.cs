/*
 * Base for the game's xUnit tests. Its constructor resets Engine, Constant's settable statics, the
 * ad and achievement statics and Play Games, then captures Console for Printed. Tests run one at a
 * time because they all share these statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Clears the engine and the game's statics before each test, and drives the host's commands.</summary>
public abstract class GameTest
{
    /// <summary>
    /// Taken once, when the class is first used, so each test restores the values the game starts
    /// with; IsLiteral drops const fields, which cannot be set.
    /// </summary>
    static readonly FieldInfo[] shared = typeof(Constant).GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => !f.IsLiteral).ToArray();
    static readonly object[] initial = shared.Select(f => f.GetValue(null)).ToArray();
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Clear();
        for (int i = 0; i < shared.Length; i++) shared[i].SetValue(null, initial[i]);
        AchievementController.A_NO_OF_TIME_SESSION_VALUE = 0;
        AdManager.Islaunched = false;
        AdManager.ShowInterstitial();
        PlayGamesPlatform.Activate();
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        // Set last, so lines printed during this setup stay out of Printed.
        Console.SetOut(output);
    }

    /// <summary>Host commands, one a line.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        // LoadLevel only takes effect at the end of a frame, so the first step switches the scene
        // and the second runs the new scene's first frame.
        Application.LoadLevel(scene);
        Engine.Step();
        Engine.Step();
    }

    protected string Printed { get { return output.ToString(); } }

    protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    protected static PlayerParent Player { get { return Find<PlayerParent>("Player"); } }

    protected static string Text(string name) { return Find<TextMesh>(name).text; }

    protected static bool SignedIn { get { return Social.localUser.authenticated; } }

    protected static string[] Achieved()
    {
        string[] ids = null;
        Social.LoadAchievements(a => ids = a.Select(x => x.id).OrderBy(x => x).ToArray());
        return ids;
    }

    /// <summary>A fresh object in the running scene.</summary>
    protected static T Make<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }
}

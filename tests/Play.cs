using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would: typed commands, plus moving the player along the track.</summary>
static class Play
{
    /// <summary>A fresh world in scene 1; with saved PlayerPrefs, the level is loaded again with them.</summary>
    public static void Start(bool mobile = false, params (string key, int value)[] prefs)
    {
        Host.Start(mobile);
        if (prefs.Length == 0) return;
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Run("scene 1");
    }

    /// <summary>Runs the commands; none may be refused.</summary>
    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.Null(Host.Run(command));
    }

    public static PlayerControl Player => PlayerControl.Instance;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Find<Text>(name).text;

    /// <summary>Puts the player at x, through each level trigger before it, so the parts open as they do on foot.</summary>
    public static void Reach(float x)
    {
        foreach (var trigger in new[] { 30f, 70, 110, 155, 192 })
            if (trigger < x) Teleport(trigger);
        Teleport(x);
    }

    public static void Teleport(float x)
    {
        Player.transform.position = new Vector3(x, 0.8f, 0);
        Engine.Frame();
    }
}

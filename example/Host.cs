/*
 * Starts a fresh world and turns each typed line into engine input or a query: key holds and taps,
 * touch buttons and axes, waits, UI clicks, text entry, scene loads and object inspection. Start
 * must run first, since it resets the engine, loads PlayerPrefs, registers the scenes and builds
 * scene 1. Run splits a line into words and dispatches on the first. Clicks replay the OnClick
 * wiring that the scene builders recorded in Scenes.Buttons. Show and its helpers describe an
 * object by reflecting over the public fields of its scripts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>The host's part: starts the game in scene 1 and runs the typed commands.</summary>
public static class Host
{
    public const string Commands = @"hold SECONDS KEY...    hold these keys (KeyCode names) that long, then release them
tap KEY...             hold them for one frame
button NAME [SECONDS]  hold a touch button: Jump, Dash, PeaShoot, SpreadShoot, AutoShoot, Coins
axis NAME VALUE        set a touch axis (Horizontal, Vertical) until set again
wait SECONDS           run that long with no new input
click BUTTON           press a UI button of the scene
type OBJECT TEXT       type into the InputField on that object
scene INDEX            load that scene, as the menu does
show OBJECT            its position, velocity, active state and its scripts' public fields
prefs                  the saved PlayerPrefs";

    /// <summary>A fresh world in scene 1; PlayerPrefs from the file, or in memory when there is none.</summary>
    public static void Start(bool mobile, string prefsFile = null)
    {
        // PlayerPrefs are loaded after the reset but before any scene is registered or loaded.
        Engine.Reset();
        if (prefsFile != null) Engine.LoadPrefs(prefsFile);
        Scenes.Register(mobile);
        Engine.Load(1);
        Engine.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale; "0,5" throws
    /// FormatException, which Run turns into the usage text.
    /// </summary>
    static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; returns what it has to say, or null.</summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, so "  wait   2 " gives ["wait", "2"]; a blank line yields no
        // words and returns null.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        try
        {
            switch (words[0])
            {
                case "hold":
                case "tap":
                    // For hold, words[1] is the duration, so keys start at index 2; for tap they
                    // start at 1. ToList parses every name before any key is held, so "hold 0.5 A
                    // Nope" throws ArgumentException and holds nothing.
                    var keys = words.Skip(words[0] == "hold" ? 2 : 1).Select(Enum.Parse<KeyCode>).ToList();
                    keys.ForEach(Engine.Hold);
                    if (words[0] == "hold") Engine.Run(Seconds(words[1])); else Engine.Frame();
                    keys.ForEach(Engine.Release);
                    // One more frame after the release, so the key-up is also run through a frame
                    // before the command returns.
                    Engine.Frame();
                    return null;
                case "button":
                    CrossPlatformInputManager.SetButtonDown(words[1]);
                    if (words.Length > 2) Engine.Run(Seconds(words[2])); else Engine.Frame();
                    CrossPlatformInputManager.SetButtonUp(words[1]);
                    Engine.Frame();
                    return null;
                case "axis":
                    // No frame runs here; the value takes effect with the next command that
                    // advances the engine.
                    CrossPlatformInputManager.SetAxis(words[1], Seconds(words[2]));
                    return null;
                case "wait":
                    Engine.Run(Seconds(words[1]));
                    return null;
                case "click":
                    return Click(words[1]);
                case "type":
                    // GameObject.Find only returns active objects, so a field under an inactive
                    // parent is refused.
                    var field = GameObject.Find(words[1])?.GetComponent<InputField>();
                    if (field == null) return $"refused: no active input field {words[1]}";
                    // The text is rebuilt from the split words, so repeated spaces in it become
                    // single spaces.
                    field.text = string.Join(" ", words.Skip(2));
                    return null;
                case "scene":
                    Application.LoadLevelAsync(int.Parse(words[1]));
                    Engine.Frame();
                    return null;
                case "show":
                    // The name is rejoined from the remaining words, so object names with spaces
                    // such as "Main Camera" work.
                    return Show(string.Join(" ", words.Skip(1)));
                case "prefs":
                    // Sorted by key, so the listing does not depend on the order the engine stores
                    // the entries in.
                    return Engine.Prefs.Count == 0 ? "(no saved PlayerPrefs)" : string.Join("\n", Engine.Prefs.OrderBy(p => p.Key).Select(p => $"{p.Key} = {p.Value}"));
                default:
                    return "unknown command; the commands are:\n" + Commands;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "cannot read that command; the commands are:\n" + Commands;
        }
    }

    /// <summary>Runs the button's OnClick as the scene wires it; refused while the button is not active.</summary>
    static string Click(string name)
    {
        // The null check uses Unity's overloaded equality, which also skips buttons that have been
        // destroyed.
        var buttons = Scenes.Buttons.Keys.Where(b => b != null && b.name == name).ToList();
        // An active button wins over an inactive one with the same name; the full list is kept so
        // the refusal message can tell "inactive" apart from "missing".
        var button = buttons.FirstOrDefault(b => b.activeInHierarchy);
        if (button == null) return buttons.Count > 0 ? $"refused: {name} is not active" : $"no button {name} in this scene";
        // Targets run in the order they were wired, e.g. the forest's ReviveBtn calls Revive, then
        // ShowRewardAd.
        foreach (var (target, method) in Scenes.Buttons[button])
        {
            // An exception thrown inside the called method arrives wrapped in
            // TargetInvocationException; it is logged, and the remaining targets still run.
            try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"error in {method}: {e.InnerException?.Message}"); }
        }
        Engine.Frame();
        return null;
    }

    static string Show(string name)
    {
        // Among objects sharing a name, an active one is preferred.
        var go = Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (go == null) return $"no object {name}";
        // The cast to Vector2 drops z from the printed position.
        var text = new StringBuilder($"{go.name} at {(Vector2)go.transform.position}");
        var rig = go.GetComponent<Rigidbody2D>();
        if (rig != null) text.Append($" velocity {rig.velocity}");
        text.Append(go.activeInHierarchy ? " active" : " inactive");
        foreach (var s in Engine.ScriptsOf(go))
            text.Append($"\n  {s.GetType().Name}: ").Append(FieldList(s));
        var label = go.GetComponent<Text>();
        if (label != null) text.Append($"\n  Text: \"{label.text}\"");
        return text.ToString();
    }

    /// <summary>
    /// Floats print with at most two decimals, so 1.8f gives "1.8" and 4f gives "4". Unity objects
    /// print by name, and destroyed ones print as null. Arrays recurse element by element.
    /// Serializable classes other than string print as a nested {field=value} list.
    /// </summary>
    static string Value(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o.name,
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        Array a => "[" + string.Join(" ", a.Cast<object>().Select(Value)) + "]",
        _ when Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && v.GetType().IsClass && !(v is string) => "{" + FieldList(v) + "}",
        _ => v.ToString(),
    };

    /// <summary>
    /// Only public instance fields are listed; nested values go back through Value, so this
    /// recurses into arrays and serializable classes.
    /// </summary>
    static string FieldList(object v) =>
        string.Join(", ", v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => $"{f.Name}={Value(f.GetValue(v))}"));
}

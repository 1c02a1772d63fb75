// Stand-in for the rest of the Unity engine that the scripts call: time, keys, PlayerPrefs, scene loading,
// sound, sprites, UI anchors and the inspector attributes. Sound and sprites are silent, blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float time => (float)Engine.now;
        public static float timeSinceLevelLoad => (float)(Engine.now - Engine.levelStart);
    }

    public enum KeyCode { A, B, D, R, S, X, Space, RightArrow, LeftArrow, DownArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Engine.Prefs.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            // Every change goes straight to SavePrefs, while Unity writes preferences to disk only
            // on PlayerPrefs.Save or when the application quits.
            Engine.Prefs[key] = value;
            Engine.SavePrefs();
        }

        public static void DeleteAll()
        {
            Engine.Prefs.Clear();
            Engine.SavePrefs();
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>The scene loads at the start of the next frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index) => Engine.LoadAsync(index);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public void Play() => Engine.Log(name + ": playing");
        public void Stop() => Engine.Log(name + ": stopped");
    }

    public class Sprite : Object { }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class SpriteRenderer : Component
    {
        Material own;
        public Material material => own ??= new Material();

        internal override Component CloneFor(GameObject owner)
        {
            var r = (SpriteRenderer)base.CloneFor(owner);
            r.own = null;
            return r;
        }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}

namespace UnityEngine.UI
{
    /// <summary>Changes of the text go to the trace.</summary>
    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                Engine.Log($"{name}: \"{value}\"");
            }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }
}

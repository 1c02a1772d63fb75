// Stand-in for the Unity engine's Animator: clips with a length, looping or not, and events, given by the host
// as the scene's assets, a clip's end held while a bool parameter the host names for it is true; no rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        class Clip { public string name; public float length; public bool loop; public (float time, string method)[] events; public string holdWhile; }
        class State { public string name; public Clip clip; public float time; public int next; public bool held; }

        List<Clip> clips = new List<Clip>();
        Dictionary<int, State> layers = new Dictionary<int, State>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        internal override Component CloneFor(GameObject owner)
        {
            var a = (Animator)base.CloneFor(owner);
            a.layers = new Dictionary<int, State>();
            a.bools = new Dictionary<string, bool>();
            return a;
        }

        /// <summary>For the host: a clip of this object's; the first one added is the default state.</summary>
        public Animator AddClip(string name, float length, bool loop, params (float time, string method)[] events)
        {
            clips.Add(new Clip { name = name, length = length, loop = loop, events = events.OrderBy(e => e.time).ToArray() });
            return this;
        }

        /// <summary>For the host: while the bool parameter is true, the clip, once ended, holds its state instead of going back to the default one.</summary>
        public Animator HoldWhile(string clipName, string parameter)
        {
            clips.First(c => c.name == clipName).holdWhile = parameter;
            return this;
        }

        /// <summary>Without normalizedTime a state already playing goes on; with it the state restarts there.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (layer < 0) layer = 0;
            layers.TryGetValue(layer, out var current);
            bool restart = !float.IsNegativeInfinity(normalizedTime);
            if (current != null && current.name == stateName && !restart) return;
            var clip = clips.FirstOrDefault(c => c.name == stateName);
            layers[layer] = new State { name = stateName, clip = clip, time = restart && clip != null ? normalizedTime * clip.length : 0 };
            if (current == null || current.name != stateName)
                Engine.Log($"{name}: {stateName}" + (layer == 0 ? "" : $" (layer {layer})"));
        }

        public void SetBool(string name, bool value) => bools[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { state = layers.TryGetValue(layer, out var s) ? s.name : null };

        internal void EnterDefault()
        {
            layers.Clear();
            if (clips.Count > 0) Play(clips[0].name, 0, 0);
        }

        /// <summary>Fires the events now due; a clip that doesn't loop goes back to the default state at its end, unless its hold parameter is true.</summary>
        internal void Tick(float dt)
        {
            foreach (var layer in layers.Keys.ToList())
            {
                var s = layers[layer];
                if (s.clip == null || s.held) continue;
                s.time += dt;
                while (s.next < s.clip.events.Length && s.clip.events[s.next].time <= s.time + 1e-5f)
                {
                    gameObject.SendMessage(s.clip.events[s.next++].method);
                    if (IsGone || layers.GetValueOrDefault(layer) != s) break;
                }
                if (IsGone) return;
                if (layers.GetValueOrDefault(layer) != s || s.time < s.clip.length - 1e-5f) continue;
                if (s.clip.loop) { s.time -= s.clip.length; s.next = 0; }
                else if (s.clip.holdWhile != null && bools.GetValueOrDefault(s.clip.holdWhile)) continue;
                else if (layer == 0 && clips[0] != s.clip) Play(clips[0].name, 0, 0);
                else s.held = true;
            }
        }
    }
}

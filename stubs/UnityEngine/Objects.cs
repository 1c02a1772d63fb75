// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with Unity's rules for life cycle, Find, Instantiate, Destroy and "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsGone => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsGone, bNull = b is null || b.IsGone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, unlike Unity, whose Equals treats a destroyed object as
        /// equal to null just as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        /// <summary>
        /// Gives the bare name, unlike Unity, which appends the type in brackets.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject is destroyed here; a component or other object passed in is
            // ignored, unlike Unity, which removes it.
            if (obj is GameObject go && go != null) Engine.Doom(go, t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // A component passed in is ignored here, unlike Unity, which keeps the component's
            // GameObject.
            if (obj is GameObject go) go.transform.Root.gameObject.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Active.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray<Object>();

        /// <summary>
        /// Only a GameObject original reaches Clone here; Unity also accepts a component, copies
        /// its GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, null, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.Log(name + (value ? ": shown" : ": hidden"));
            if (!was && activeInHierarchy && !Engine.building) Engine.Activate(this);
            if (was && !activeInHierarchy) Engine.StopInactiveRoutines();
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        /// <summary>Calls the method on every script of this object, at any access level.</summary>
        public void SendMessage(string method) => Engine.Send(this, method, null);
        public void SendMessage(string method, object value) => Engine.Send(this, method, new[] { value });

        /// <summary>
        /// Matches the whole name only, unlike Unity, which reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(o => o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Active.FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool IsGone => destroyed || gameObject is null || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>A copy for a cloned object; stand-ins with state of their own reset it here.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.awoken = c.started = false;
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutine(routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        internal Transform Root => parentTransform is null ? this : parentTransform.Root;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent is null) { localPosition = value; return; }
                var v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                var s = parent.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        internal Vector3 TransformPoint(Vector2 local) => position + rotation * Vector3.Scale(lossyScale, local);
    }
}

// Stand-in of the Unity engine (not Unity's code): the object model, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Copier.Copy(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Copier.Copy(original, (position, rotation));

        /// <summary>Removes the object at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.DestroyLater(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] Transform transformHere;
        internal bool active = true;

        public GameObject(string name = "GameObject") : this(name, true) { }

        /// <summary>Without its Transform, the object has no components yet: a copy gets them from its original.</summary>
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.objects.Add(this);
            if (withTransform) AttachComponent(new Transform());
        }

        public Transform transform => transformHere;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transformHere.parent is null || transformHere.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            else if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Components on inactive descendants are returned here too, unlike Unity, whose
        /// parameterless GetComponentsInChildren leaves out inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transformHere.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var old = transformHere;
            var c = AttachComponent(new T());
            if (c is Transform t) t.TakePlaceOf(old);
            else if (activeInHierarchy) Engine.Awake(c);
            return (T)c;
        }

        internal Component AttachComponent(Component c)
        {
            Engine.version++;
            c.gameObjectHere = this;
            c.name = name;
            if (c is Transform tr) { components.Insert(0, c); transformHere = tr; }
            else components.Add(c);
            return c;
        }

        /// <summary>The first active object with the tag, in the order the objects were made.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectHere;
        public GameObject gameObject => gameObjectHere;
        public Transform transform => gameObjectHere.transform;
        public string tag { get => gameObjectHere.tag; set => gameObjectHere.tag = value; }
        public bool CompareTag(string t) => gameObjectHere.tag == t;
        public T GetComponent<T>() => gameObjectHere.GetComponent<T>();
        public T[] GetComponents<T>() => gameObjectHere.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObjectHere.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal Func<bool> wait;
        internal bool done;
        internal int lastFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Runs the routine up to its first yield now, then on from there each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // An inactive object gets null here with nothing logged, unlike Unity, which logs an
            // error when the coroutine can't start.
            if (!gameObject.activeInHierarchy) return null;
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines.Where(c => c.routine == routine)) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.done = true; }

        public static void print(object message) => Console.WriteLine(message);

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method by name, public or private, the most derived class first, as the engine's messages do.</summary>
        internal bool Send(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            return true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform parentHere;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get => parentHere; set => SetParent(value, true); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            parentHere?.children.Remove(this);
            Engine.version++;
            parentHere = p;
            p?.children.Add(this);
            // Only position and rotation are restored, so the world scale can change under a
            // scaled parent, unlike Unity, which also adjusts localScale to keep the world scale
            // where it can.
            if (worldPositionStays) { position = pos; rotation = rot; }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Engine.Activated(gameObject);
            else if (was && !now) Engine.Deactivated(gameObject);
        }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
            parentHere = old.parentHere;
            if (parentHere != null) parentHere.children[parentHere.children.IndexOf(old)] = this;
            children = old.children;
            foreach (var c in children) c.parentHere = this;
            gameObject.components.Remove(old);
        }

        public Vector3 position
        {
            // Only the parent's position is added: a parent's rotation and scale don't move or
            // stretch the child here, unlike Unity, which carries localPosition through the
            // parent's full rotation and scale.
            get => parentHere is null ? localPosition : parentHere.position + localPosition;
            set => localPosition = parentHere is null ? value : value - parentHere.position;
        }

        public Quaternion rotation
        {
            get => parentHere is null ? localRotation : parentHere.rotation * localRotation;
            set => localRotation = parentHere is null ? value : Quaternion.Inverse(parentHere.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, or a path of names split by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> SelfAndDescendants() => new[] { this }.Concat(children.SelectMany(c => c.SelfAndDescendants()));
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin, anchorMax;
        /// <summary>The offset from the parent, anchors taken at the parent's pivot.</summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    /// <summary>Instantiate's copy: the whole hierarchy, and each component's serialized fields, with
    /// references into the copied hierarchy pointing at the copies.</summary>
    internal static class Copier
    {
        internal static Object Copy(Object original, (Vector3 position, Quaternion rotation)? place)
        {
            var source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var root = Clone(source.transform, null, map);
            Engine.version++;
            foreach (var pair in map) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = place?.position ?? source.transform.position;
            root.transform.localRotation = place?.rotation ?? source.transform.rotation;
            if (root.activeSelf) Engine.Activated(root);
            return map[original];
        }

        static GameObject Clone(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var from = t.gameObject;
            var g = new GameObject(from.name, false) { tag = from.tag, layer = from.layer, active = from.active };
            map[from] = g;
            foreach (var c in from.components) map[c] = g.AttachComponent((Component)Activator.CreateInstance(c.GetType(), true));
            g.transform.parentHere = parent;
            parent?.children.Add(g.transform);
            foreach (var child in t.children) Clone(child, g.transform, map);
            return g;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    bool ours = t.Assembly == engine;
                    if (!ours && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var value = f.GetValue(from);
                    if (Map(value, map, ours, out var copy)) f.SetValue(to, copy);
                }
        }

        static bool Map(object value, Dictionary<Object, Object> map, bool ours, out object copy)
        {
            copy = value;
            switch (value)
            {
                case null: return true;
                case Object o: copy = map.TryGetValue(o, out var mapped) ? mapped : o; return true;
                case string _: return true;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { Map(a.GetValue(i), map, ours, out var e); array.SetValue(e, i); }
                    copy = array;
                    return true;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) { Map(item, map, ours, out var e); newList.Add(e); }
                    copy = newList;
                    return true;
                default: return value.GetType().IsValueType || ours;
            }
        }
    }
}

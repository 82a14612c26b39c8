// Plain stand-in for the Unity engine, not the engine: objects, components, the lifecycle messages,
// scenes and trigger physics, with only the members the game's scripts call. Engine (at the end) is
// the host's part: example/ and the tests register and load scenes, run frames, press keys, click.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

#pragma warning disable CS0660, CS0661 // == compares like Unity's, Equals stays by reference
namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        internal readonly int id = ++Engine.ids;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        // A destroyed object equals null and tests false, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool la = a, lb = b;
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Copy(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Copy(original, parent, (position, rotation));

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (t > 0) Engine.At(Engine.time + t, () => Engine.doomed.Add(obj));
            else Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // Newest first, so the copy a scene brings is found before the one kept from an earlier load.
        public static Object FindObjectOfType(Type type)
        {
            for (int i = Engine.objects.Count - 1; i >= 0; i--)
            {
                GameObject go = Engine.objects[i];
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c) return c;
            }
            return null;
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transform = (Transform)AddComponent(rect ? typeof(RectTransform) : typeof(Transform));
            Engine.objects.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        internal bool isAsset => transform.root.gameObject.asset;

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity; activating only runs Awake on behaviours
        /// in the now active subtree that have not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && transform) Engine.Wake(this);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Subtree(false).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();

        // Itself and its descendants, depth first; only the active ones unless all is asked.
        internal IEnumerable<GameObject> Subtree(bool all)
        {
            if (!all && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(all)) yield return g;
        }

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            void Fire()
            {
                if (destroyed) return;
                Engine.Send(this, methodName);
                Engine.At(Engine.time + repeatRate, Fire);
            }
            Engine.At(Engine.time + time, Fire);
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Parent rotation and scale are not applied: the world position is the parent's world
        /// position plus localPosition, and rotation is a plain field that does not follow the
        /// parent, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => parentT ? parentT.position + localPosition : localPosition;
            set => localPosition = parentT ? value - parentT.position : value;
        }

        public Transform parent => parentT;
        public Transform root => parentT ? parentT.root : this;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // The world position stays, as with Unity's default.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = world;
            if (p) Engine.Wake(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Plain values here: they move and size nothing, unlike Unity's layout.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// The host's part: scenes, frames, keys, clicks, and the bookkeeping behind the objects.
    /// </summary>
    public static class Engine
    {
        internal static int ids;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<(float at, Action act)> timers = new List<(float, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        internal static string pendingScene;

        /// <summary>The fixed frame step (Time.deltaTime) and the clock.</summary>
        public static float step = 0.02f, time;
        public static string scene;
        public static bool quit;

        /// <summary>Every object of the loaded scenes, kept ones too, prefabs left out.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed && !g.isAsset).ToArray();

        public static void AddScene(string name, Action build) => builders[name] = build;

        /// <summary>Keeps a built object as an asset (a prefab): outside every scene, with no lifecycle.</summary>
        public static GameObject Asset(GameObject root)
        {
            root.asset = true;
            return root;
        }

        /// <summary>Loads a scene now, as at the start of the game.</summary>
        public static void Load(string name)
        {
            pendingScene = name;
            EndOfFrame();
        }

        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>Clicks a button as a player would: nothing on an inactive or non-interactable one.</summary>
        public static bool Click(Button button)
        {
            if (!button || !button.gameObject.activeInHierarchy || !button.interactable) return false;
            Guard(button.onClick.Invoke);
            return true;
        }

        /// <summary>Destroys everything, kept objects and prefabs too, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            doomed.Clear();
            timers.Clear();
            touching.Clear();
            keys.Clear();
            pendingScene = scene = null;
            time = 0;
            quit = false;
        }

        public static void Frame()
        {
            time += step;
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                {
                    if (!Runs(b) || b.started) continue;
                    b.started = more = true;
                    Send(b, "Start");
                }
            }
            foreach (var timer in timers.Where(t => t.at <= time).ToArray())
            {
                timers.Remove(timer);
                Guard(timer.act);
            }
            // Triggers are checked once per frame at the fixed step, and no FixedUpdate message is
            // sent, unlike Unity.
            Physics();
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour b in Behaviours())
                    if (Runs(b) && b.started) Send(b, message);
            keys.Clear();
            EndOfFrame();
        }

        internal static void At(float at, Action act) => timers.Add((at, act));

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        static MonoBehaviour[] Behaviours() =>
            Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        // Awake, once, for the behaviours of an object and its active descendants, unless a scene
        // or a copy is still being built.
        internal static void Wake(GameObject go)
        {
            if (building > 0 || go.destroyed || go.isAsset) return;
            foreach (GameObject g in go.Subtree(false))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken && !b.destroyed)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
        }

        internal static void Quit()
        {
            // Objects are not destroyed here, so no OnDestroy follows the quit, unlike Unity's
            // player; the host stops by reading quit.
            foreach (GameObject go in Live)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
                    Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            quit = true;
        }

        static void EndOfFrame()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o is GameObject go) Kill(go);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                }
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in Live.Where(g => !g.transform.root.gameObject.kept)) Kill(go);
            touching.Clear();
            scene = name;
            building++;
            try { builders[name](); }
            finally { building--; }
            foreach (GameObject go in Live) Wake(go);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in go.Subtree(true).Reverse())
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                }
                objects.Remove(g);
            }
            go.transform.parentT?.children.Remove(go.transform);
        }

        // Trigger physics: boxes that overlap, one of them a trigger and one with a Rigidbody.
        static void Physics()
        {
            Collider[] colliders = Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders.Where(c => c.attachedRigidbody))
                foreach (Collider b in colliders)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
            // No OnTriggerStay is sent, unlike Unity: a pair only gets Enter on its first
            // overlapping frame and Exit on its first frame apart.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray()) Touch(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToArray()) Touch(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Send(m, message, other);
        }

        /// <summary>Calls a message on a behaviour by name, private ones too; does nothing where it has none.</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= args.Length);
                methods[(type, message)] = m;
            }
            if (m != null) Guard(() => m.Invoke(b, args.Take(m.GetParameters().Length).ToArray()));
        }

        // A script's exception is logged and play goes on, as in the editor.
        static void Guard(Action act)
        {
            try { act(); }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        // Instantiate: copies the hierarchy, then the public and [SerializeField] fields of each
        // component, pointing references into the original at the copy.
        internal static T Copy<T>(T original, Transform parent, (Vector3, Quaternion)? place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            building++;
            try
            {
                copy = Clone(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                if (parent) copy.transform.SetParent(parent);
                if (place is (Vector3 position, Quaternion rotation))
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
            }
            finally { building--; }
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => c != source.transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject kid = Clone(child.gameObject, map);
                kid.transform.parentT = go.transform;
                go.transform.children.Add(kid.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out Object copy): return copy;
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case UnityEventBase e:
                    // Listeners added with AddListener are copied too, retargeted at the copy
                    // where they point into the original, unlike Unity, where only listeners saved
                    // with the object survive Instantiate.
                    return e.Copy(d => d.Target is Object o && map.TryGetValue(o, out Object copy) ? Delegate.CreateDelegate(d.GetType(), copy, d.Method) : d);
                default: return value;
            }
        }
    }
}

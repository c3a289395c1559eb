// The host's part of the engine stand-in: Unity itself is not rebuilt. This is the small driver that the
// example and the tests use in Unity's place: scene builders registered by level name, the scene's object
// list, the frame loop (Awake, Start, FixedUpdate with the physics step, Update, end-of-frame destroys),
// SendMessage and Instantiate's cloning, and the keys fed as a player presses them.
using System;
using System.Collections.Generic;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 1f / 60f;
        public static Vector3 mousePosition { set { Input.mouse = value; } }

        internal static bool makingPrefab, loading, inFrame;
        static readonly List<string> levelNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static string pendingLevel;
        static float fixedClock;

        public static void Register(string level, Action build)
        {
            if (!builders.ContainsKey(level)) levelNames.Add(level);
            builders[level] = build;
        }

        public static GameObject Prefab(string name)
        {
            makingPrefab = true;
            try { return new GameObject(name); }
            finally { makingPrefab = false; }
        }

        public static void Press(KeyCode key) { Input.pending.Add(new KeyValuePair<KeyCode, bool>(key, true)); }
        public static void Release(KeyCode key) { Input.pending.Add(new KeyValuePair<KeyCode, bool>(key, false)); }
        public static void Tap(KeyCode key) { Press(key); Step(); Release(key); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        internal static string LevelName(int index) { return levelNames[index]; }
        internal static int LevelIndex(string name) { return levelNames.IndexOf(name); }

        internal static void LoadLevel(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Level '" + name + "' is not registered with the host");
            if (inFrame) { pendingLevel = name; return; }
            Load(name);
        }

        static void Load(string name)
        {
            Scene.Clear();
            destroys.Clear();
            Input.Clear();
            fixedClock = 0;
            Physics2D.Clear();
            // Each load reseeds Random to 0 so runs repeat; Unity keeps its random state across
            // scene loads.
            Random.seed = 0;
            Application.levelName = name;
            loading = true;
            try { builders[name](); }
            finally { loading = false; }
            foreach (GameObject go in Scene.ActiveObjects()) Awaken(go);
        }

        // Awake for the behaviours of an object that is active in the scene, and of its active children
        internal static void Awaken(GameObject go)
        {
            if (loading || !go.inScene || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || m.awoken) continue;
                m.awoken = true;
                Messages.Call(m, "Awake");
            }
            foreach (Transform t in go.transform.children.ToArray()) Awaken(t.gameObject);
        }

        public static void Step()
        {
            inFrame = true;
            try
            {
                Input.NextFrame();
                float scaled = frameTime * Time.timeScale;
                StartPending();
                fixedClock += scaled;
                while (Time.timeScale > 0 && fixedClock >= Time.fixedDeltaTime - 1e-6f)
                {
                    fixedClock -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    foreach (MonoBehaviour m in Running()) Messages.Call(m, "FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                    // Time.time moves only by fixed steps, so in Update it reads the fixed clock;
                    // in Unity it advances with every frame.
                    Time.time += Time.fixedDeltaTime;
                }
                Time.deltaTime = scaled;
                StartPending();
                // Step sends no LateUpdate after Update, as Unity does.
                foreach (MonoBehaviour m in Running()) Messages.Call(m, "Update");
                EndOfFrame(scaled);
            }
            finally { inFrame = false; }
            if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l); }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject go in Scene.ActiveObjects())
                foreach (Component c in go.components)
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m != null && m.enabled && m.started && !m.destroyed) l.Add(m);
                }
            return l;
        }

        static void StartPending()
        {
            foreach (GameObject go in Scene.ActiveObjects())
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m == null || m.started || !m.enabled || m.destroyed || !go.activeInHierarchy) continue;
                    if (!m.awoken) { m.awoken = true; Messages.Call(m, "Awake"); }
                    m.started = true;
                    Messages.Call(m, "Start");
                }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, t));
        }

        static void EndOfFrame(float dt)
        {
            List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
            for (int i = 0; i < destroys.Count; i++)
            {
                KeyValuePair<Object, float> d = destroys[i];
                if (d.Value <= 0) due.Add(d);
                else destroys[i] = new KeyValuePair<Object, float>(d.Key, d.Value - dt);
            }
            foreach (KeyValuePair<Object, float> d in due) { destroys.Remove(d); Scene.Destroy(d.Key); }
        }
    }

    // The objects of the loaded scene, in the order they were made.
    internal static class Scene
    {
        static List<GameObject> objects = new List<GameObject>();
        static int counter;

        internal static void Add(GameObject go, bool inScene)
        {
            go.order = counter++;
            go.inScene = inScene;
            if (inScene) objects.Add(go);
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            if (go.inScene == inScene) return;
            go.inScene = inScene;
            if (inScene) objects.Add(go); else objects.Remove(go);
            foreach (Transform c in go.transform.children) SetInScene(c.gameObject, inScene);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects = new List<GameObject>();
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in objects) if (go.activeInHierarchy) l.Add(go);
            return l;
        }

        internal static List<GameObject> All() { return objects; }

        /// <summary>
        /// No OnDestroy or OnDisable is sent to the behaviours, unlike Unity, which calls them when
        /// it destroys an object.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj.destroyed) return;
            Component c = obj as Component;
            if (c != null)
            {
                // Destroying a Transform does nothing here; Unity refuses it with a logged error.
                if (c is Transform) return;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null) { obj.destroyed = true; return; }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
        }
    }

    // SendMessage: every method of that name, private too, on the behaviours of an object; with no receiver,
    // the error is logged, as Unity logs it.
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            List<MethodInfo> l = new List<MethodInfo>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && seen.Add(mi.ToString())) l.Add(mi);
            found = l.ToArray();
            cache[key] = found;
            return found;
        }

        /// <summary>
        /// A Start or Awake that returns IEnumerator is only invoked, so its iterator body does not
        /// run; Unity runs a Start that returns IEnumerator as a coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour m, string name)
        {
            foreach (MethodInfo mi in Methods(m.GetType(), name))
                if (mi.GetParameters().Length == 0) Invoke(mi, m, new object[0]);
        }

        // true when a behaviour of the object had the method
        internal static bool Deliver(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || m.destroyed) continue;
                foreach (MethodInfo mi in Methods(m.GetType(), name))
                {
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length == 0) { received = true; Invoke(mi, m, new object[0]); }
                    else if (hasValue) { received = true; Invoke(mi, m, new object[] { Convert(value, ps[0].ParameterType) }); }
                }
            }
            return received;
        }

        static object Convert(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (to.IsPrimitive || to.IsEnum)) return System.Convert.ChangeType(value, to);
            return value;
        }

        static void Invoke(MethodInfo mi, object target, object[] args)
        {
            try { mi.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = Deliver(go, name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("Error: SendMessage " + name + " has no receiver on " + go.name + "!");
        }

        internal static void SendUpwards(GameObject go, string name)
        {
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) received |= Deliver(t.gameObject, name, null, false);
            if (!received)
                Debug.Log("Error: SendMessageUpwards " + name + " has no receiver on " + go.name + "!");
        }
    }

    // Instantiate: a copy of an object with its children and components, references inside it pointed at the copy.
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Awaken(clone);
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool rect = source.transform is RectTransform;
            GameObject go = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            Scene.SetInScene(go, true);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.localScale = source.transform.localScale;
            if (rect) ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    // Private fields of script types are skipped even with SerializeField, which
                    // Unity copies on Instantiate.
                    if (!f.IsPublic && t.Assembly != typeof(Component).Assembly) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            // Only arrays of Object are copied and remapped; a List field is shared by reference
            // with the source, while Unity clones lists and remaps their references too.
            Array a = v as Array;
            if (a != null && a.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            return v;
        }
    }
}

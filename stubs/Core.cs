// Stand-in for Unity's object model (UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform). Unity is the host and is not rebuilt: this keeps objects, their components and
// their hierarchy, and answers the scripts' look-ups, as ../shared/stand-in.md describes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string ownName = "";

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name; Unity's Object.ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!ReferenceEquals(obj, null)) Host.ScheduleDestroy(obj, t); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Scene.ActiveObjects())
            {
                if (go is T) found.Add((T)(Object)go);
                foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)(Object)c);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            GameObject clone = Cloner.Clone(source, position, rotation);
            if (original is Component) return clone.components[source.components.IndexOf((Component)original)];
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene;
        [NonSerialized] internal int order;
        [NonSerialized] bool active = true;
        [NonSerialized] string ownTag = "Untagged";
        [NonSerialized] int ownLayer;
        [NonSerialized] Transform ownTransform;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            // Of the listed types only RectTransform is used, to pick the transform; Unity adds
            // every listed type as a component.
            bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
            ownTransform = rect ? new RectTransform() : new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Scene.Add(this, !Host.makingPrefab);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return ownTransform; } }
        public string tag { get { return ownTag; } set { ownTag = value; } }
        public int layer { get { return ownLayer; } set { ownLayer = value; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = ownTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Only Awake is sent, through Host.Awaken, and only on activation; Unity also sends
        /// OnEnable on activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy) Host.Awaken(this);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c; return default(T); }
        public Component GetComponent(Type t) { foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)(object)c); return l.ToArray(); }
        public T GetComponentInChildren<T>() { return ownTransform.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
        public void SendMessageUpwards(string methodName) { Messages.SendUpwards(this, methodName); }

        /// <summary>
        /// Matches the exact name only; Unity's GameObject.Find also takes a path with '/'
        /// separators.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.ActiveObjects()) if (go.name == name) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Scene.ActiveObjects()) if (go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in Scene.ActiveObjects()) if (go.tag == tag) l.Add(go);
            return l.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public bool CompareTag(string t) { return owner.tag == t; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { owner.SendMessageUpwards(methodName); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        /// <summary>
        /// Setting enabled only stores the flag; Unity also calls OnEnable or OnDisable on the
        /// behaviour.
        /// </summary>
        public bool enabled { get { return on; } set { on = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localEuler;
        Vector3 scale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, we = eulerAngles, ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) { p.children.Add(this); Scene.SetInScene(gameObject, p.gameObject.inScene); }
            if (worldPositionStays)
            {
                position = wp;
                eulerAngles = we;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (!wasActive && gameObject.activeInHierarchy) Host.Awaken(gameObject);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Transform FindChild(string n) { return Find(n); }
        /// <summary>
        /// Checks direct children by exact name only; Unity's Transform.Find also follows a path
        /// such as a/b.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform c in children) if (c.name == n && !c.destroyed) return c;
            return null;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Quaternion.Angle360(value.x), Quaternion.Angle360(value.y), Quaternion.Angle360(value.z)); }
        }
        public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

        bool ParentTurned { get { return parentT != null && (parentT.localEuler != Vector3.zero || parentT.ParentTurned); } }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { eulerAngles = value.eulerAngles; }
        }
        public Vector3 eulerAngles
        {
            get { return ParentTurned ? rotation.eulerAngles : localEuler; }
            set
            {
                if (!ParentTurned) localEulerAngles = value;
                else localEuler = (Quaternion.Inverse(parentT.rotation) * Quaternion.Euler(value)).eulerAngles;
            }
        }
        public Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return scale;
                Vector3 p = parentT.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (w - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default(T);
            T own = gameObject.GetComponent<T>();
            if (own != null) return own;
            foreach (Transform c in children)
            {
                T found = c.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        internal static void Collect<T>(Transform t, List<T> l, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            l.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children) Collect(c, l, includeInactive);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform and MonoBehaviour:
// the object model the game's scripts run on. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string sName;
        internal bool bDestroyed;

        public virtual string name { get { return sName; } set { sName = value; } }

        internal static bool Alive(Object o) { return !(o is null) && !o.bDestroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives only the name, whereas Unity's ToString also appends the type name in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.bKeep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            t.position = position;
            t.localRotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool bActive = true;
        internal bool bAsset;
        internal bool bKeep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool bRoot)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, whereas in Unity only UI objects have
            // one and others get a plain Transform.
            transform = new RectTransform();
            transform.go = this;
            comps.Add(transform);
            if (bRoot) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return bActive; } }
        public bool activeInHierarchy
        {
            get { return bActive && !bDestroyed && (transform.parent is null ? !bAsset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (bActive == value) return;
            bool was = activeInHierarchy;
            bActive = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return comps.Where(c => !c.bDestroyed).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return comps.Where(c => !c.bDestroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, whereas Unity's Find also treats a name containing '/'
            // as a path down the hierarchy.
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT is null ? this : parentT.root; } }
        public Transform GetChild(int i) { return children[i]; }

        public Vector3 position
        {
            // World position here is just the sum of local positions up the parent chain, whereas
            // Unity also applies each parent's rotation and scale.
            get { return parentT is null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT is null ? value : value - parentT.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, whereas Unity's
        /// SetParent and parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            bool was = go.activeInHierarchy;
            if (parentT is null) Engine.roots.Remove(go); else parentT.children.Remove(this);
            parentT = p;
            if (p is null) Engine.roots.Add(go); else p.children.Add(this);
            Engine.ActiveChanged(go, was);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        internal bool bEnabled = true;
        internal bool bAwoken;
        internal bool bStarted;
        internal bool bLive;

        public bool enabled
        {
            get { return bEnabled; }
            set
            {
                if (bEnabled == value) return;
                bEnabled = value;
                if (!bAwoken || !go.activeInHierarchy || bLive == value) return;
                bLive = value;
                Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string sName;
        internal MonoBehaviour owner;
        internal bool bDone;
        internal object wait;
        internal long iFrame;
        internal double fResume;
    }
}

// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// not the engine itself, only the members this project calls, following Unity's documented rules.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        [NonSerialized] internal bool m_bDestroyed;
        [NonSerialized] readonly int m_id = s_nextId++;
        [NonSerialized] string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_bDestroyed;
            bool bNull = b is null || b.m_bDestroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.m_bDestroyed; }
        /// <summary>
        /// Equals here is plain reference equality. Unity's Equals goes through the same
        /// null-and-destroyed check as ==, so a destroyed object's Equals(null) is false here but
        /// true in Unity.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return m_id; }
        /// <summary>
        /// Prints the bare type name, as in "Cube (GameObject)", while Unity prints the
        /// namespace-qualified type, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            Engine.s_lstDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
        // Returns an array of the asked type (so "as AudioListener[]" works), active objects only.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> lst = new List<Object>();
            foreach (GameObject go in Engine.s_lstObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) lst.Add(go);
                foreach (Component c in go.m_lstComponents)
                {
                    if (type.IsInstanceOfType(c)) lst.Add(c);
                }
            }
            Array arr = Array.CreateInstance(type, lst.Count);
            for (int i = 0; i < lst.Count; i++) arr.SetValue(lst[i], i);
            return (Object[])arr;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_lstComponents = new List<Component>();
        internal Transform m_transform;
        internal bool m_bActiveSelf = true;
        internal bool m_bAsset;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.s_lstObjects.Add(this);
            m_transform = (Transform)AddComponentRaw(typeof(Transform));
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_bActiveSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string _tag) { return tag == _tag; }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            if (!value) Engine.Deactivate(this);
            m_bActiveSelf = value;
            if (value) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = AddComponentRaw(type);
            if (!m_bAsset && activeInHierarchy && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
            return c;
        }

        // Adds without Awake/OnEnable; a RectTransform takes the place of the Transform.
        internal Component AddComponentRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            if (c is RectTransform && m_transform != null)
            {
                ((RectTransform)c).TakeOver(m_transform);
                m_lstComponents[m_lstComponents.IndexOf(m_transform)] = c;
                m_transform.m_bDestroyed = true;
                m_transform = (Transform)c;
                return c;
            }
            m_lstComponents.Add(c);
            if (c is MonoBehaviour && !m_bAsset) Engine.s_lstBehaviours.Add((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_lstComponents)
            {
                if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
            }
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> lst = new List<T>();
            foreach (Component c in m_lstComponents)
            {
                if (c is T && !c.m_bDestroyed) lst.Add((T)(object)c);
            }
            return lst.ToArray();
        }
        // Depth first, self included, active objects only.
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy)
            {
                T t = GetComponent<T>();
                if (t != null) return t;
            }
            foreach (Transform child in m_transform.m_lstChildren)
            {
                T t = child.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        // A name finds any active object; a path ("a/b") starts at an active object of the first name.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in Engine.s_lstObjects)
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public bool CompareTag(string _tag) { return m_gameObject.tag == _tag; }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.m_bAwoken && gameObject.activeInHierarchy)
                {
                    if (value) Engine.CallOnEnable(mb); else Engine.CallOnDisable(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_bAwoken;
        [NonSerialized] internal bool m_bStarted;
        [NonSerialized] internal bool m_bOnEnableCalled;

        public void Invoke(string methodName, float time)
        {
            Engine.s_lstInvokes.Add(new Engine.Invocation { m_cOwner = this, m_strMethod = methodName, m_dwTime = Time.time + time });
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.CallMethod(this, methodName));
        }

        // Runs to the first yield at once; refused, as in Unity, on an inactive object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_cOwner = this, m_routine = routine };
            if (Engine.Advance(c)) Engine.s_lstCoroutines.Add(c);
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_cOwner;
        internal IEnumerator m_routine;
        internal int m_wResumeFrame;
        internal float m_dwResumeTime;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only a one-type constructor exists here, while Unity's RequireComponent also has
        /// constructors for two and three required types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

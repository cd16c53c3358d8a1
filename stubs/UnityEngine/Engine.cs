// Stand-in for the Unity engine: the player loop (lifecycle, frames, coroutines, Invoke, destroys,
// scene loads, Instantiate). EngineHost holds the stand-in's own members for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own host-facing members (not Unity API): what the Unity player does for a
    /// game, done by the host program that builds the scenes and passes the input in.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>Registers the builder that SceneManager.LoadScene(name) runs.</summary>
        public static void RegisterScene(string name, Action build) { Engine.s_dicScenes[name] = build; }

        /// <summary>Makes root (built inactive) a prefab asset under that Resources path: never
        /// awake, updated or found; its clones are active.</summary>
        public static void RegisterPrefab(string path, GameObject root)
        {
            Engine.MarkAsset(root);
            root.m_bActiveSelf = true;
            Resources.s_dicPrefabs[path] = root;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step() { Engine.Frame(); }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Holds or lets go of a virtual button (as Input reads it from the next frame).</summary>
        public static void SetButton(string buttonName, bool pressed) { Input.s_dicHeld[buttonName] = pressed; }

        /// <summary>Reads the preferences from that file, and writes them there on each change from now on.</summary>
        public static void KeepPreferences(string file) { PlayerPrefs.Load(file); }

        /// <summary>Back to an empty engine: no objects, prefabs, scenes, preferences (nor their file) or input, time 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.s_lstObjects.ToArray()) Engine.DestroyTree(go);
            Engine.s_lstObjects.Clear();
            Engine.s_lstBehaviours.Clear();
            Engine.s_lstDestroys.Clear();
            Engine.s_lstInvokes.Clear();
            Engine.s_lstCoroutines.Clear();
            Engine.s_dicScenes.Clear();
            Engine.s_strPendingScene = null;
            Engine.s_strActiveScene = "";
            Resources.s_dicPrefabs.Clear();
            Resources.s_dicLoaded.Clear();
            PlayerPrefs.s_strFile = null;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1f;
            Input.s_dicHeld.Clear();
            Input.s_dicFrameHeld.Clear();
            Physics.s_setContacts.Clear();
            Time.Reset();
            Random.InitState(0);
        }
    }

    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour m_cOwner;
            public string m_strMethod;
            public float m_dwTime;
        }

        internal static readonly List<GameObject> s_lstObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_lstBehaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> s_lstDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Invocation> s_lstInvokes = new List<Invocation>();
        internal static readonly List<Coroutine> s_lstCoroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> s_dicScenes = new Dictionary<string, Action>();
        internal static string s_strPendingScene;
        internal static string s_strActiveScene = "";

        static readonly Dictionary<string, MethodInfo> s_dicMethods = new Dictionary<string, MethodInfo>();

        #region messages
        static MethodInfo FindMethod(Type type, string method)
        {
            string key = type.FullName + "." + method;
            MethodInfo mi;
            if (!s_dicMethods.TryGetValue(key, out mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method) { mi = m; break; }
                    }
                }
                s_dicMethods[key] = mi;
            }
            return mi;
        }

        // Calls a message by name (any access); an exception is logged and the frame goes on, as in Unity.
        internal static object CallMethod(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo mi = FindMethod(mb.GetType(), method);
            if (mi == null) return null;
            try
            {
                return mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (Component c in go.m_lstComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.m_bDestroyed) CallMethod((MonoBehaviour)c, method, arg);
            }
        }
        #endregion

        #region lifecycle
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_bDestroyed) return;
            if (!mb.m_bAwoken)
            {
                mb.m_bAwoken = true;
                CallMethod(mb, "Awake");
            }
            if (mb.m_bEnabled && !mb.m_bOnEnableCalled && mb.gameObject.activeInHierarchy) CallOnEnable(mb);
        }

        internal static void CallOnEnable(MonoBehaviour mb)
        {
            mb.m_bOnEnableCalled = true;
            CallMethod(mb, "OnEnable");
        }

        internal static void CallOnDisable(MonoBehaviour mb)
        {
            mb.m_bOnEnableCalled = false;
            CallMethod(mb, "OnDisable");
        }

        // Awake then OnEnable for every component that has just become active, depth first.
        internal static void Activate(GameObject go)
        {
            if (go.m_bAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.m_lstComponents.ToArray())
            {
                if (c is MonoBehaviour && go.activeInHierarchy) Wake((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.m_lstChildren.ToArray())
            {
                if (child.gameObject.m_bActiveSelf) Activate(child.gameObject);
            }
        }

        // OnDisable for every enabled component that is about to go inactive; its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            if (go.m_bAsset || !go.activeInHierarchy) return;
            foreach (Transform child in go.transform.m_lstChildren.ToArray())
            {
                if (child.gameObject.m_bActiveSelf) Deactivate(child.gameObject);
            }
            foreach (Component c in go.m_lstComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                s_lstCoroutines.RemoveAll(r => r.m_cOwner == mb);
                if (mb.m_bOnEnableCalled) CallOnDisable(mb);
            }
        }

        internal static void MarkAsset(GameObject go)
        {
            go.m_bAsset = true;
            s_lstObjects.Remove(go);
            foreach (Component c in go.m_lstComponents)
            {
                if (c is MonoBehaviour) s_lstBehaviours.Remove((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.m_lstChildren) MarkAsset(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            // Neither path here sends OnDestroy: a destroyed object or component only gets
            // OnDisable and flags, unlike Unity, which calls OnDestroy on each awoken behaviour it
            // destroys.
            if (obj.m_bDestroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Deactivate(go);
                go.transform.SetParentRaw(null);
                DestroyTree(go);
                return;
            }
            Component c = (Component)obj;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_lstCoroutines.RemoveAll(r => r.m_cOwner == mb);
                if (mb.m_bOnEnableCalled) CallOnDisable(mb);
                s_lstBehaviours.Remove(mb);
            }
            c.m_bDestroyed = true;
            c.gameObject.m_lstComponents.Remove(c);
        }

        internal static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_lstChildren.ToArray()) DestroyTree(child.gameObject);
            go.m_bDestroyed = true;
            s_lstObjects.Remove(go);
            foreach (Component c in go.m_lstComponents)
            {
                c.m_bDestroyed = true;
                if (c is MonoBehaviour) s_lstBehaviours.Remove((MonoBehaviour)c);
            }
        }
        #endregion

        #region frame
        static bool Live(MonoBehaviour mb)
        {
            return !mb.m_bDestroyed && mb.m_bEnabled && mb.m_bAwoken && mb.gameObject.activeInHierarchy;
        }

        internal static void Frame()
        {
            Time.NextFrame();
            Input.NextFrame();

            MonoBehaviour[] arr = s_lstBehaviours.ToArray();
            foreach (MonoBehaviour mb in arr)
            {
                if (Live(mb) && !mb.m_bStarted)
                {
                    mb.m_bStarted = true;
                    CallMethod(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in arr)
            {
                // FixedUpdate runs exactly once per frame here, after every pending Start, whereas
                // Unity runs it zero or more times a frame on its own fixed timestep.
                if (Live(mb) && mb.m_bStarted) CallMethod(mb, "FixedUpdate");
            }
            Physics.Step();
            foreach (MonoBehaviour mb in s_lstBehaviours.ToArray())
            {
                if (Live(mb) && mb.m_bStarted) CallMethod(mb, "Update");
            }

            foreach (Invocation inv in s_lstInvokes.ToArray())
            {
                if (inv.m_dwTime > Time.time) continue;
                s_lstInvokes.Remove(inv);
                if (!inv.m_cOwner.m_bDestroyed) CallMethod(inv.m_cOwner, inv.m_strMethod);
            }
            foreach (Coroutine c in s_lstCoroutines.ToArray())
            {
                if (!s_lstCoroutines.Contains(c)) continue;
                if (c.m_cOwner.m_bDestroyed || !c.m_cOwner.gameObject.activeInHierarchy)
                {
                    s_lstCoroutines.Remove(c);
                    continue;
                }
                if (Time.frameCount < c.m_wResumeFrame || Time.time < c.m_dwResumeTime) continue;
                if (!Advance(c)) s_lstCoroutines.Remove(c);
            }

            foreach (KeyValuePair<Object, float> d in s_lstDestroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                s_lstDestroys.Remove(d);
                DestroyNow(d.Key);
            }

            if (s_strPendingScene != null)
            {
                string scene = s_strPendingScene;
                s_strPendingScene = null;
                LoadSceneNow(scene);
            }
        }

        // Runs a coroutine to its next yield; false when it has finished.
        internal static bool Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            if (!more) return false;
            // Only WaitForSeconds holds a coroutine past the next frame; any other yielded value,
            // a nested Coroutine or IEnumerator included, resumes it on the next frame, unlike
            // Unity, which waits for a yielded coroutine to finish.
            WaitForSeconds wait = c.m_routine.Current as WaitForSeconds;
            c.m_wResumeFrame = Time.frameCount + 1;
            c.m_dwResumeTime = wait != null ? Time.time + wait.m_Seconds : 0f;
            return true;
        }

        internal static void LoadSceneNow(string scene)
        {
            Action build;
            if (!s_dicScenes.TryGetValue(scene, out build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject go in s_lstObjects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            s_lstInvokes.Clear();
            s_lstDestroys.Clear();
            Physics.s_setContacts.Clear();
            s_strActiveScene = scene;
            build();
        }
        #endregion

        #region instantiate
        internal static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            clone.transform.m_v3LocalPosition = src.transform.position;
            clone.transform.m_qLocalRotation = src.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            clone.m_bActiveSelf = src.m_bActiveSelf;
            Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_bActiveSelf = false;
            map[src] = go;
            foreach (Component c in src.m_lstComponents)
            {
                Component copy = c is Transform && !(c is RectTransform) ? go.transform : go.AddComponentRaw(c.GetType());
                map[c] = copy;
                if (c is Behaviour) ((Behaviour)copy).m_bEnabled = ((Behaviour)c).m_bEnabled;
            }
            go.transform.CopyLocal(src.transform);
            foreach (Transform child in src.transform.m_lstChildren)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParentRaw(go.transform);
                childCopy.m_bActiveSelf = child.gameObject.m_bActiveSelf;
            }
            return go;
        }

        // Copies what Unity serializes: the stand-in's own component state, and the project's public or
        // [SerializeField] fields of serializable types; references inside the hierarchy go to the clones.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    // A field whose type is a plain [Serializable] class is skipped and keeps the
                    // clone's own initial value, unlike Unity, which copies its serialized
                    // contents into the clone.
                    if (!engineType && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!(o is null)) return map.ContainsKey(o) ? map[o] : o;
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            IList lst = value as IList;
            if (lst != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in lst) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
        #endregion
    }
}

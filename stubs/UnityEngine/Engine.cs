// Stand-in for the Unity engine's player loop: not Unity API. Only the host (example/) and the tests
// call it, to advance frames, to register the builders of the engine scenes, to press keys and to take
// the focus from the app and give it back (Focus); nothing in src/ does.
//
// One frame, Step(seconds): the clock advances (deltaTime = seconds × timeScale); Start for the scripts
// that have not started; FixedUpdate (once a frame); the physics step of the 2D bodies (fixedDeltaTime,
// none while timeScale is 0); Update; animators; legacy animations; playable directors; due Invoke
// calls; coroutines; LateUpdate; Ticked (tweens); WaitForEndOfFrame coroutines; objects destroyed this
// frame go; a scene load asked for in the frame or before it happens. A scene is built by the builder
// registered for its name (RegisterScene), else by DefaultSceneBuilder; the objects a builder makes get
// Awake/OnEnable after the builder returns (as a scene file's objects do), so the builder may wire their
// fields first.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int DontDestroyOnLoadHandle = -1;

        private static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> s_TimedDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly List<PendingLoad> s_PendingLoads = new List<PendingLoad>();

        private static bool s_InFrame;
        private static bool s_InEndOfFrame;
        private static bool s_Loading;
        private static int s_DeferAwake;
        private static int s_NextSceneHandle = 2;
        private static int s_ActiveSceneHandle = 1;
        private static string s_ActiveSceneName = "Untitled";
        private static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Raised once a frame, after LateUpdate, with the frame's scaled delta time (tweens run on it).</summary>
        internal static event Action<float> Ticked;

        /// <summary>Raised by Reset() after the objects are gone, so other stand-ins can clear their state.</summary>
        internal static event Action Resetting;

        /// <summary>Builds any scene that has no builder of its own (called with the scene's name).</summary>
        public static Action<string> DefaultSceneBuilder;

        /// <summary>What Application.internetReachability answers (default: reachable by local network).</summary>
        public static NetworkReachability Reachability
        {
            get { return s_Reachability; }
            set { s_Reachability = value; }
        }

        /// <summary>True once the game called Application.Quit(); the host ends on it.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>The exceptions the game's code threw in messages, coroutines and callbacks (logged and caught, as the engine does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static bool InEndOfFrame
        {
            get { return s_InEndOfFrame; }
        }

        internal static bool DeferAwake
        {
            get { return s_DeferAwake > 0; }
        }

        internal static int SceneForNewObjects
        {
            get { return s_ActiveSceneHandle; }
        }

        internal static Scene ActiveScene
        {
            get { return new Scene(s_ActiveSceneHandle, s_ActiveSceneName); }
        }

        /// <summary>Advances the game by one frame of the given length in seconds.</summary>
        public static void Step(float seconds)
        {
            if (s_InFrame)
            {
                return;
            }
            s_InFrame = true;
            try
            {
                Time.BeginFrame(seconds);
                Input.BeginFrame();
                RunStarts();
                RunMessage("FixedUpdate");
                if (Time.timeScale > 0f)
                {
                    foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                    {
                        body.Simulate(Time.fixedDeltaTime);
                    }
                }
                RunMessage("Update");
                foreach (Animator animator in Object.FindObjectsOfType<Animator>())
                {
                    if (animator.enabled)
                    {
                        animator.Tick();
                    }
                }
                foreach (Animation animation in Object.FindObjectsOfType<Animation>())
                {
                    if (animation.enabled)
                    {
                        animation.Tick(Time.deltaTime);
                    }
                }
                foreach (Playables.PlayableDirector director in Object.FindObjectsOfType<Playables.PlayableDirector>())
                {
                    if (director.enabled)
                    {
                        director.Tick(Time.deltaTime);
                    }
                }
                MonoBehaviour.RunInvokes();
                Coroutine.RunPhase(false);
                RunMessage("LateUpdate");
                RaiseTicked(Time.deltaTime);
                s_InEndOfFrame = true;
                Coroutine.RunPhase(true);
                s_InEndOfFrame = false;
                ProcessDestroys();
                ProcessLoads();
                ProcessDestroys();
                Input.EndFrame();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
            }
            finally
            {
                s_InFrame = false;
                s_InEndOfFrame = false;
            }
        }

        /// <summary>Registers the builder that makes the root objects of the scene with this name.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_SceneBuilders[name] = build;
        }

        /// <summary>Makes Input.GetKeyDown and Input.GetKeyUp answer true for this key during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>
        /// The app loses (false) or regains (true) the focus, as when the player leaves it or comes back:
        /// every running behaviour gets OnApplicationFocus(focus) and OnApplicationPause(!focus), in that
        /// order when leaving and in the reverse order when coming back.
        /// </summary>
        public static void Focus(bool focus)
        {
            if (!focus)
            {
                SendToRunning("OnApplicationFocus", false);
            }
            SendToRunning("OnApplicationPause", !focus);
            if (focus)
            {
                SendToRunning("OnApplicationFocus", true);
            }
        }

        private static void SendToRunning(string message, bool value)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                System.Reflection.MethodInfo method = MessageDispatch.FindMethod(behaviour.GetType(), message, 1);
                if (method != null && behaviour.m_Awoken && behaviour.IsRunning)
                {
                    MessageDispatch.Invoke(behaviour, method, new object[] { value });
                }
            }
        }

        /// <summary>
        /// Starts afresh: destroys every object (OnDisable/OnDestroy run), forgets scenes, pending loads,
        /// coroutines and invokes and the sceneLoaded/sceneUnloaded handlers, resets the clock, the screen,
        /// reachability, input and the quit flag, and drops the PlayerPrefs cache so that the
        /// next use reads prefs.json from the current GAME_DATA_DIR. Registered scene builders stay.
        /// </summary>
        public static void Reset()
        {
            s_DeferAwake = 0;
            foreach (GameObject root in s_Roots.ToArray())
            {
                DestroyNow(root);
            }
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            s_TimedDestroy.Clear();
            s_PendingLoads.Clear();
            Coroutine.Clear();
            MonoBehaviour.ClearInvokes();
            SceneManager.ClearHandlers();
            s_ActiveSceneHandle = s_NextSceneHandle++;
            s_ActiveSceneName = "Untitled";
            s_Loading = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.Unload();
            Debug.ResetLogger();
            s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Exceptions.Clear();
            QuitRequested = false;
            Action resetting = Resetting;
            if (resetting != null)
            {
                resetting();
            }
        }

        internal static void RequestQuit()
        {
            QuitRequested = true;
        }

        // ---- objects ----

        internal static void AddRoot(GameObject go, int sceneHandle)
        {
            go.m_SceneHandle = sceneHandle;
            if (IndexOfRef(s_Roots, go) < 0)
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            RemoveRef(s_Roots, go);
        }

        internal static void MoveRoot(GameObject go, bool first)
        {
            if (RemoveRef(s_Roots, go))
            {
                if (first)
                {
                    s_Roots.Insert(0, go);
                }
                else
                {
                    s_Roots.Add(go);
                }
            }
        }

        internal static void RegisterBehaviour(MonoBehaviour behaviour)
        {
            s_Behaviours.Add(behaviour);
        }

        // Every live scene object, root by root, each tree depth first (a snapshot: safe to change the tree).
        internal static List<GameObject> LiveObjectsDepthFirst()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in s_Roots)
            {
                Collect(root, all);
            }
            return all;
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, all);
            }
        }

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static bool RemoveRef<T>(List<T> list, T item) where T : class
        {
            int index = IndexOfRef(list, item);
            if (index < 0)
            {
                return false;
            }
            list.RemoveAt(index);
            return true;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component component)
            {
                go = component.m_GameObject;
            }
            if ((object)go == null || go.m_IsAsset || go.m_Destroyed)
            {
                return;
            }
            go.m_Transform.root.m_GameObject.m_SceneHandle = DontDestroyOnLoadHandle;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            if (delay > 0f)
            {
                s_TimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.TimeExact + delay));
            }
            else if (IndexOfRef(s_PendingDestroy, obj) < 0)
            {
                s_PendingDestroy.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            double now = Time.TimeExact;
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroy[i].Value <= now)
                {
                    Object due = s_TimedDestroy[i].Key;
                    s_TimedDestroy.RemoveAt(i);
                    if (IndexOfRef(s_PendingDestroy, due) < 0)
                    {
                        s_PendingDestroy.Add(due);
                    }
                }
            }
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed || obj.m_Destroying)
            {
                return;
            }
            obj.m_Destroying = true;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                obj.m_Destroying = false;
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    MessageDispatch.Send(obj, "OnDisable");
                    MessageDispatch.Send(obj, "OnDestroy");
                }
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> nodes = new List<GameObject>();
            Collect(go, nodes);
            foreach (GameObject node in nodes)
            {
                node.m_Destroying = true;
                foreach (Component c in node.m_Components.ToArray())
                {
                    if (c is MonoBehaviour behaviour && behaviour.m_OnEnableSent)
                    {
                        behaviour.m_OnEnableSent = false;
                        MessageDispatch.Send(behaviour, "OnDisable");
                    }
                }
            }
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_Components.ToArray())
                {
                    if (c is MonoBehaviour behaviour && behaviour.m_Awoken && !behaviour.m_Destroyed && !behaviour.m_Destroying)
                    {
                        behaviour.m_Destroying = true;
                        MessageDispatch.Send(behaviour, "OnDestroy");
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if ((object)parent != null)
            {
                RemoveRef(parent.m_Children, go.m_Transform);
            }
            else
            {
                RemoveRoot(go);
            }
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour behaviour)
                    {
                        behaviour.ReleaseRuntime();
                    }
                }
                node.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.m_OnEnableSent)
                {
                    behaviour.m_OnEnableSent = false;
                    MessageDispatch.Send(behaviour, "OnDisable");
                }
                if (behaviour.m_Awoken)
                {
                    MessageDispatch.Send(behaviour, "OnDestroy");
                }
                behaviour.ReleaseRuntime();
            }
            component.m_Destroyed = true;
            if ((object)component.m_GameObject != null)
            {
                RemoveRef(component.m_GameObject.m_Components, component);
            }
        }

        // ---- frame ----

        private static void RunStarts()
        {
            bool started = true;
            int rounds = 0;
            while (started && rounds++ < 100)
            {
                started = false;
                foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
                {
                    if (!behaviour.m_Started && behaviour.m_Awoken && behaviour.IsRunning)
                    {
                        behaviour.m_Started = true;
                        started = true;
                        MessageDispatch.Send(behaviour, "Start");
                    }
                }
            }
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && behaviour.IsRunning)
                {
                    MessageDispatch.Send(behaviour, message);
                }
            }
        }

        private static void RaiseTicked(float deltaTime)
        {
            Action<float> ticked = Ticked;
            if (ticked == null)
            {
                return;
            }
            foreach (Action<float> handler in ticked.GetInvocationList())
            {
                try
                {
                    handler(deltaTime);
                }
                catch (Exception e)
                {
                    MessageDispatch.LogException(e);
                }
            }
        }

        // ---- scenes ----

        // Sync loads happen at the end of the current frame (of the next one when asked for between frames:
        // the code that asked, e.g. a click's handler, still runs in the old scene, as in Unity); async ones a
        // frame later.
        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            PendingLoad load = new PendingLoad();
            load.Name = name;
            load.Operation = operation;
            load.DueFrame = operation == null ? Time.FrameCountExact : Time.FrameCountExact + 1;
            s_PendingLoads.Add(load);
        }

        private static void ProcessLoads()
        {
            while (true)
            {
                int index = -1;
                for (int i = 0; i < s_PendingLoads.Count; i++)
                {
                    if (s_PendingLoads[i].DueFrame <= Time.FrameCountExact)
                    {
                        index = i;
                        break;
                    }
                }
                if (index < 0)
                {
                    return;
                }
                PendingLoad load = s_PendingLoads[index];
                s_PendingLoads.RemoveAt(index);
                LoadNow(load.Name);
                if (load.Operation != null)
                {
                    load.Operation.m_IsDone = true;
                }
            }
        }

        private static void LoadNow(string name)
        {
            s_Loading = true;
            try
            {
                SceneManager.RaiseSceneUnloaded(ActiveScene);
                foreach (GameObject root in s_Roots.ToArray())
                {
                    if (root.m_SceneHandle != DontDestroyOnLoadHandle)
                    {
                        DestroyNow(root);
                    }
                }
                s_ActiveSceneHandle = s_NextSceneHandle++;
                s_ActiveSceneName = name;
                HashSet<GameObject> before = new HashSet<GameObject>(s_Roots, ReferenceEqualityComparer.Instance);
                s_DeferAwake++;
                try
                {
                    Action build;
                    if (s_SceneBuilders.TryGetValue(name, out build))
                    {
                        build();
                    }
                    else if (DefaultSceneBuilder != null)
                    {
                        DefaultSceneBuilder(name);
                    }
                    else
                    {
                        Debug.LogWarning("Scene '" + name + "' has no builder; it is empty.");
                    }
                }
                catch (Exception e)
                {
                    MessageDispatch.LogException(e);
                }
                finally
                {
                    s_DeferAwake--;
                }
                foreach (GameObject root in s_Roots.ToArray())
                {
                    if (!before.Contains(root))
                    {
                        GameObject.RefreshTree(root);
                    }
                }
                SceneManager.RaiseSceneLoaded(ActiveScene, LoadSceneMode.Single);
            }
            finally
            {
                s_Loading = false;
            }
        }

        private sealed class PendingLoad
        {
            public string Name;
            public AsyncOperation Operation;
            public int DueFrame;
        }
    }
}

// Part of the Unity engine stand-in: the scene and its frames. The host builds the scene while it is
// not loaded, Activate wakes it up, Step runs one simulated frame; async work of the main thread comes
// back on it at the next frame (as Unity's synchronization context does), and a frame waits for such
// work still outstanding, so that I/O takes no game time.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Simulation
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly MainThreadContext s_Context = new MainThreadContext();

        public static bool IsLoaded { get; private set; }

        /// <summary>The scene's root objects in the order they were made.</summary>
        public static List<GameObject> Roots
        {
            get { return s_Objects.Where(go => go.transform.parent == null && !go.m_Prefab && !go.m_Destroyed).ToList(); }
        }

        /// <summary>Takes an object and its children out of the running scene: a prefab asset.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            if (prefab.activeInHierarchy)
                Disable(prefab);
            foreach (Transform part in prefab.GetComponentsInChildren<Transform>(true))
                part.gameObject.m_Prefab = true;
        }

        /// <summary>Loads the scene: Awake and OnEnable of every active object, root by root.</summary>
        public static void Activate()
        {
            SynchronizationContext.SetSynchronizationContext(s_Context);
            IsLoaded = true;
            foreach (GameObject root in Roots)
                Changed(root, false);
        }

        /// <summary>One frame: Start where it is due, then Update of every active behaviour.</summary>
        public static void Step()
        {
            SynchronizationContext.SetSynchronizationContext(s_Context);
            s_Context.RunPending();
            Time.renderedFrameCount++;
            s_Behaviours.RemoveAll(behaviour => behaviour.m_Destroyed);
            List<MonoBehaviour> behaviours = s_Behaviours.ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_Started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_Started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_Started && behaviour.isActiveAndEnabled)
                    Call(behaviour, "Update");
            }
        }

        /// <summary>Runs that much game time, frame by frame.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * Time.FRAME_RATE);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Sends OnApplicationQuit to every behaviour in the scene.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToList())
            {
                if (!behaviour.m_Destroyed)
                    Call(behaviour, "OnApplicationQuit");
            }
        }

        /// <summary>Destroys every object, prefabs too, so that a fresh scene can be built.</summary>
        public static void Unload()
        {
            s_Context.RunPending();
            foreach (GameObject go in s_Objects.ToList())
                Object.Destroy(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            Resources.Clear();
            IsLoaded = false;
            Time.renderedFrameCount = 0;
        }

        /// <summary>Calls Awake/OnEnable or OnDisable where an object's activity in the scene changed.</summary>
        internal static void Changed(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active && !wasActive)
                Enable(go);
            else if (!active && wasActive)
                Disable(go);
        }

        static void Enable(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in go.m_Components.OfType<MonoBehaviour>().ToList())
                Enable(behaviour);
            foreach (Transform child in go.transform.m_Children.ToList())
                Enable(child.gameObject);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                s_Behaviours.Add(behaviour);
                Call(behaviour, "Awake");
            }
            if (!behaviour.m_OnEnableCalled && behaviour.isActiveAndEnabled)
            {
                behaviour.m_OnEnableCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.m_OnEnableCalled)
                {
                    behaviour.m_OnEnableCalled = false;
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToList())
                Disable(child.gameObject);
        }

        /// <summary>Calls a message method, private ones too; an exception is logged, as Unity does.</summary>
        static void Call(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!s_Methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type owner = type; method == null && owner != typeof(MonoBehaviour); owner = owner.BaseType)
                    method = owner.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            const int WAIT_MILLISECONDS = 10000;
            readonly BlockingCollection<(SendOrPostCallback, object)> m_Posted = new BlockingCollection<(SendOrPostCallback, object)>();
            int m_Outstanding;

            public override void Post(SendOrPostCallback callback, object state) { m_Posted.Add((callback, state)); }

            public override void OperationStarted() { Interlocked.Increment(ref m_Outstanding); }

            public override void OperationCompleted() { Interlocked.Decrement(ref m_Outstanding); }

            /// <summary>Runs what was posted back, waiting (10 s at most) for work still outstanding.</summary>
            public void RunPending()
            {
                int giveUp = Environment.TickCount + WAIT_MILLISECONDS;
                while (true)
                {
                    int wait = Volatile.Read(ref m_Outstanding) > 0 ? Math.Max(0, giveUp - Environment.TickCount) : 0;
                    if (!m_Posted.TryTake(out (SendOrPostCallback callback, object state) posted, wait))
                        return;
                    try
                    {
                        posted.callback(posted.state);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}

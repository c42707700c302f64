// Stand-in for the Unity engine (UnityEngine): only what this project calls. GameObjects live in one
// scene in Unity's order (Awake once on first activation, OnEnable/OnDisable, Start before the first
// Update, Update each frame); Simulation runs it on simulated frames at 60 a second. Every object
// carries a RectTransform. Art is a blank placeholder that carries the requested name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        public override bool Equals(object other) { return other is Object obj ? this == obj : other is null && this == null; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Clone(original, null);
            (copy as GameObject ?? (copy as Component).gameObject).transform.position = position;
            return copy;
        }

        /// <summary>
        /// Copies the prefab's hierarchy; references inside it point at the copies, runtime listeners
        /// are not copied. The copy wakes up once it stands active in the scene.
        /// </summary>
        static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform from)
                {
                    RectTransform to = (RectTransform)pair.Value;
                    to.position = from.position;
                    to.anchoredPosition = ((RectTransform)from).anchoredPosition;
                    to.sizeDelta = ((RectTransform)from).sizeDelta;
                }
                else if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            foreach (Object obj in map.Values)
            {
                if (obj is GameObject go)
                    go.m_Prefab = false;
            }
            Simulation.Changed(copy, false);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { m_Active = source.m_Active, m_Prefab = true };
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.m_Components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.m_GameObject = copy;
                copy.m_Components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.m_Children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Public fields of the game's scripts, every field of the engine's own components.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A private [SerializeField] field of a game script is not copied, unlike
                    // Unity; a public field that Unity does not serialize, such as a Dictionary,
                    // is shared with the source here.
                    if (field.IsPublic || type.Assembly == typeof(Object).Assembly)
                        field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object obj:
                    return map.TryGetValue(obj, out Object copy) ? copy : obj;
                case UnityEventBase unityEvent:
                    // Listeners set up in the editor are dropped too, unlike Unity, which keeps
                    // persistent listeners in a clone.
                    return Activator.CreateInstance(unityEvent.GetType());
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(Remap(item, map));
                    return listCopy;
            }
            return value;
        }

        /// <summary>Destroys a GameObject at once (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // A component passed here is not destroyed, unlike Unity.
            if (go == null)
                return;
            if (go.activeInHierarchy)
                Simulation.Disable(go);
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            // No OnDestroy is called, unlike Unity.
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component component in go.m_Components)
                component.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children)
                MarkDestroyed(child.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Prefab;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            RectTransform rectTransform = new RectTransform { m_GameObject = this };
            m_Components.Add(rectTransform);
            transform = rectTransform;
            Simulation.s_Objects.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; }

        public bool activeInHierarchy
        {
            // Every object reads false until Simulation.Activate loads the scene, unlike Unity.
            get { return m_Active && !m_Prefab && !m_Destroyed && Simulation.IsLoaded && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            bool was = activeInHierarchy;
            m_Active = value;
            Simulation.Changed(this, was);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Simulation.Enable(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.m_Components.OfType<T>());
            foreach (Transform child in go.transform.m_Children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        /// <summary>
        /// Stored as is, not in world space as in Unity: moving a parent leaves its children's
        /// positions unchanged.
        /// </summary>
        public Vector3 position;

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
            Simulation.Changed(gameObject, was);
        }

        /// <summary>Finds a child, inactive ones too, by a path of names joined by '/'.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.m_Children.FirstOrDefault(child => child.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>
        /// Ignores pivot and anchors, unlike Unity, where rect starts at minus the pivot times the
        /// size.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;
    }

    public class Canvas : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays no sound, and isPlaying stays true until Stop, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

        /// <summary>Registers a prefab under a Resources path, as the Unity editor's Resources folder holds it.</summary>
        public static void Register(string path, GameObject prefab)
        {
            Simulation.MakePrefab(prefab);
            s_Prefabs[path] = prefab;
        }

        internal static void Clear() { s_Prefabs.Clear(); }

        /// <summary>
        /// Registered prefabs; TextAsset from PATH.json in the Resources folder beside the program; a
        /// blank Sprite or Font carrying the requested name; null for anything else.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (s_Prefabs.TryGetValue(path, out GameObject prefab))
                return prefab as T ?? prefab.GetComponent<T>();
            if (typeof(T) == typeof(TextAsset))
            {
                // Only a .json file is looked for; Unity also loads .txt and .bytes files as a
                // TextAsset.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T : null;
            }
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(Font))
            {
                T art = (T)Activator.CreateInstance(typeof(T));
                art.name = Path.GetFileName(path);
                return art;
            }
            return null;
        }

        /// <summary>No art files are here, so a folder holds nothing.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
    }

    public static class Time
    {
        public const int FRAME_RATE = 60;

        public static int renderedFrameCount { get; internal set; }

        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / FRAME_RATE; } }

        /// <summary>
        /// Counted from simulated frames, not wall-clock time as in Unity, so waiting on I/O adds
        /// nothing.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)(renderedFrameCount / (double)FRAME_RATE); } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Where saves go: the setting GAME_DATA_PATH, else the folder "save" beside the program.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "save");

        /// <summary>
        /// Stored only: Simulation always runs at FRAME_RATE, unlike Unity, which paces frames by
        /// this value.
        /// </summary>
        public static int targetFrameRate;

        public static NetworkReachability internetReachability
        {
            // Never reports ReachableViaCarrierDataNetwork, which Unity gives on mobile data.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions s_Pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        /// <summary>Public fields, through System.Text.Json.</summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            // System.Text.Json also writes public properties and Dictionary contents and skips
            // private [SerializeField] fields, unlike Unity's JsonUtility.
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_Pretty : s_Options);
        }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }

    /// <summary>No Android device is here: each call is logged.</summary>
    public class AndroidJavaObject
    {
        readonly string m_Name;

        public AndroidJavaObject(string className)
        {
            m_Name = className;
            Debug.Log("Android " + className + ": no Android device");
        }

        public void Call(string methodName, params object[] args) { Debug.Log("Android " + m_Name + "." + methodName + ": no Android device"); }

        public T GetStatic<T>(string fieldName)
        {
            // Any other field type gives its default here; Unity reads the Java field.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_Name + "." + fieldName) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

// A stand-in for the Unity engine, not the engine: the scene's objects, their components and the
// frame loop (Engine.Frame) that runs the scripts' Awake, Start, Update, Invoke and LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t)
        {
            // A zero delay removes the object at once here, unlike Unity, which destroys it after
            // the current frame's update loop.
            if (t > 0) Engine.destroys.Add((obj, Time.time + t));
            else if (obj is GameObject go) go.Remove();
            else if (obj is Component c && c.gameObject.components.Remove(c)) c.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone starts active whatever the original's state and without the original's
            // children, unlike Unity, which keeps the active state and copies the whole hierarchy.
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.components.Clear();
            foreach (Component c in original.components)
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws an invalid cast, unlike
        /// Unity, which also takes a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(type);
            scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);

        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour handles is dropped silently here, unlike Unity, whose
            // default logs an error for a missing receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal void Remove()
        {
            if (destroyed) return;
            destroyed = true;
            scene.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Transform parent
        {
            get => parentTransform;
            // Parenting only records the child here; positions stay world values and do not follow
            // the parent, unlike Unity.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Rotate(float x, float y, float z) => Rotate(x, y, z, Space.Self);

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(x, y, z) : Quaternion.Euler(x, y, z) * rotation;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform { }

    // The one call that is not Unity's: the host runs one frame of the scene with it.
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static Scene? sceneToLoad;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (AudioSource source in Live<AudioSource>().Where(s => s.isPlaying)) source.time += Time.deltaTime;
            // Awake and Start wait for the next Frame call here, unlike Unity, which runs Awake
            // inside Instantiate or AddComponent on an active object.
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken)) Run(b, "Awake", () => b.awoken = true);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started)) Run(b, "Start", () => b.started = true);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled)) Run(b, "Update", null);
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.behaviour) due.behaviour.Call(due.method);
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled)) Run(b, "LateUpdate", null);
            foreach (var due in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(due);
                Object.Destroy(due.obj);
            }
            if (sceneToLoad is Scene loading)
            {
                sceneToLoad = null;
                foreach (GameObject go in GameObject.scene.Where(g => !g.kept).ToList()) go.Remove();
                SceneManager.Raise(loading);
            }
            Input.RollOver();
        }

        // The components of the active objects, as the frame stage begins.
        static List<T> Live<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

        // A behaviour destroyed or switched off earlier in the same stage is skipped.
        static void Run(MonoBehaviour b, string method, Action mark)
        {
            if (!b || !b.gameObject.activeSelf) return;
            mark?.Invoke();
            b.Call(method);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    /// <summary>
    /// Only these five keys exist here, so any other key name fails to parse, unlike Unity's full
    /// KeyCode set.
    /// </summary>
    public enum KeyCode { UpArrow, DownArrow, Escape, R, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The cursor is locked by the scripts, so it stands at the centre of a 1280 x 720 screen.
        public static Vector3 mousePosition => new Vector3(640, 360, 0);

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !buttons.Contains(buttonName) && lastButtons.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        // The host's setters: what the player holds during the next frame.
        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void SetButton(string buttonName, bool held) { if (held) buttons.Add(buttonName); else buttons.Remove(buttonName); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void RollOver()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastButtons = new HashSet<string>(buttons);
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Values last only for this run, unlike Unity, which saves them between runs.
        /// </summary>
        public static float GetFloat(string key, float defaultValue) => floats.GetValueOrDefault(key, defaultValue);
        public static void SetFloat(string key, float value) { floats[key] = value; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Resources
    {
        // A clip stands for each file path.* in the Resources folder beside the running program.
        public static Object Load(string path)
        {
            string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = System.IO.Directory.Exists(folder) && System.IO.Directory.GetFiles(folder, path + ".*").Length > 0;
            return found ? new AudioClip { name = path } : null;
        }
    }

    public class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored here, unlike Unity, which adds that component when the
        /// class is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

// Stand-in for the Unity engine, with the members the scripts and the example call: a scene list, messages
// called by name, and frames that the host runs with MonoBehaviour.RunFrame. No rendering, physics or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject from = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in from.components)
                copy.Attach((Component)c.MemberwiseClone());
            return original is GameObject ? copy as T : copy.components[from.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Removes a GameObject from the scene at once, and a component passed here stays; Unity
        /// destroys at the end of the frame and removes a passed component.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.live.Remove(obj as GameObject);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            GameObject.live.Where(g => includeInactive || g.active).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object {
        // The scene: objects made by the host or instantiated, until destroyed. Prefabs stay out of it.
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name, bool prefab = false) {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!prefab) live.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            if (live.Contains(this)) component.Message("Awake");
            return component;
        }

        /// <summary>
        /// A method no component has is skipped silently, where Unity's default logs a no-receiver
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (Component c in components.ToArray()) c.Message(methodName, value);
        }

        public static GameObject Find(string name) => live.FirstOrDefault(g => g.active && g.name == name);
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Message(string methodName, object value = null) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null);
        }
    }

    public class MonoBehaviour : Component {
        static float now;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(float due, Component by, Action act)> timers = new List<(float, Component, Action)>();

        // Runs act once time has passed by seconds, on a later frame, unless by has left the scene by then.
        internal static void Later(float seconds, Component by, Action act) => timers.Add((now + seconds, by, act));

        // One frame: Start for scripts new to the scene, then Update, LateUpdate, and the Invokes and coroutines due.
        public static void RunFrame(float deltaTime) {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            MonoBehaviour[] all = FindObjectsOfType<MonoBehaviour>();
            foreach (var b in all) if (started.Add(b)) b.Message("Start");
            foreach (var b in all) b.Message("Update");
            foreach (var b in all) b.Message("LateUpdate");
            foreach (var t in timers.Where(t => t.due <= now).ToArray()) {
                timers.Remove(t);
                if (t.by == null || GameObject.live.Contains(t.by.gameObject)) t.act();
            }
        }

        public void Invoke(string methodName, float time) => Later(time, this, () => Message(methodName));

        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) Later((routine.Current as WaitForSeconds)?.seconds ?? 0, this, () => StartCoroutine(routine));
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Vector3 eulerAngles => rotation.eulerAngles;

        // Turns to face the target; worldUp is not needed without a renderer.
        public void LookAt(Transform target, Vector3 worldUp = default) {
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            rotation = Quaternion.Euler(Deg(-Math.Atan2(y, Math.Sqrt(x * x + z * z))), Deg(Math.Atan2(x, z)), 0);
        }

        static float Deg(double radians) => (float)(radians * 180 / Math.PI);
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    // No rotation maths runs without a renderer: a rotation keeps its Euler angles (degrees, 0 to 360) in x, y
    // and z; w is unused.
    public struct Quaternion {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion();

        /// <summary>
        /// The % keeps the sign, so Euler(0, -90, 0).eulerAngles.y is -90 here but 270 in Unity.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { x = x % 360, y = y % 360, z = z % 360 };

        public Vector3 eulerAngles => new Vector3(x, y, z);
    }

    public static class Mathf {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static int seed { set => generator = new System.Random(value); }

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Kept in memory only and lost on exit, unlike Unity, which saves prefs to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Physics {
        /// <summary>
        /// A collider counts by its transform position alone, not by its shape as in Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public static class Time {
        public static float deltaTime;
    }

    public class Collider : Component { }

    public class Terrain : Component { }

    public class Material : Object { }

    public class Renderer : Component {
        public Material material;
    }

    // No physics runs here: a body only keeps whether it sleeps.
    public class Rigidbody : Component {
        bool sleeping;

        public void Sleep() => sleeping = true;

        public void WakeUp() => sleeping = false;

        public bool IsSleeping() => sleeping;
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static Scene active;

        // The host builds the named scene when this is raised.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Clears the scene but for what DontDestroyOnLoad kept, then has the host build the new one.
        public static void LoadScene(string sceneName) {
            // Unity completes a load on the next frame; here the old scene is cleared and the new
            // one built before the call returns.
            GameObject.live.RemoveAll(g => !g.kept);
            active.name = sceneName;
            sceneLoaded?.Invoke(active);
        }
    }
}

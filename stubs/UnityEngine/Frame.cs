// Stands in for the Unity engine: the frame that runs the scene, the clock, the keys, the log and
// scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: one scene for the whole process, the keys held, and a frame of Start,
    /// Update and collisions.
    /// </summary>
    public static class Frame
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Starts a fresh, empty scene at time 0.
        /// </summary>
        public static void Reset()
        {
            Clear();
            keys.Clear();
            started.Clear();
            touching.Clear();
            destroyed.Clear();
            Time.deltaTime = Time.time = Time.timeSinceLevelLoad = 0;
            SceneManagement.SceneManager.loadedScene = null;
        }

        internal static void Clear()
        {
            foreach (GameObject go in scene) go.inScene = false;
            scene.Clear();
        }

        /// <summary>
        /// Takes an object and its children out of the running scene: a prefab only instantiated,
        /// or a destroyed object.
        /// </summary>
        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>
        /// Start runs before a behaviour's first Update; only behaviours of active objects run. Two
        /// active colliders that start to touch send OnCollisionEnter2D to both objects.
        /// </summary>
        public static void Run(float deltaTime, params KeyCode[] held)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            keys = new HashSet<KeyCode>(held);
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours){
                if(b.gameObject.activeInHierarchy && started.Add(b)) Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours){
                if(b.gameObject.activeInHierarchy && started.Contains(b)) Send(b, "Update");
            }
            Collide();
            foreach (GameObject go in destroyed) Prefab(go);
            destroyed.Clear();
        }

        static void Collide()
        {
            BoxCollider2D[] colliders = Object.FindObjectsOfType<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for(int i = 0; i < colliders.Length; i++){
                for(int j = i + 1; j < colliders.Length; j++){
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if(!a.Touches(b) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    Send(a.gameObject, b.gameObject);
                    Send(b.gameObject, a.gameObject);
                }
            }
            touching = now;
        }

        static void Send(GameObject go, GameObject other)
        {
            if(!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()){
                Send(b, "OnCollisionEnter2D", new Collision2D(other));
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if(!messages.TryGetValue((type, message), out MethodInfo method)){
                method = messages[(type, message)] = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Z }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Frame.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Nothing is called on it; WaveDisplay's using alias names the type.
    /// </summary>
    public static class Random
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The name of the scene last loaded, null while the level runs.
        /// </summary>
        public static string loadedScene;

        /// <summary>
        /// Loading a scene empties the running one; its scenes are not part of this project.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Frame.Clear();
        }
    }
}

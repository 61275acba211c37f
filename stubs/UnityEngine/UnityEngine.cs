// A plain stand-in for the Unity engine, which can't be had here: objects, components, a frame
// loop, vectors, a keyboard, the log and box raycasts. No rendering, physics simulation or assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics.Vector3;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }
    }

    public class GameObject : Object {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public Scene scene { get; internal set; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Created as a root object of the active scene.</summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene = SceneManager.activeScene;
            scene.roots.Add(this);
        }

        /// <summary>Calls the component's Reset, as the editor does when a component is added.</summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Send(component, "Reset");
            return component;
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Depth first from this object; inactive objects are skipped.</summary>
        public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0]
            : components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        /// <summary>Positions are kept in world space; a parent only groups its children.</summary>
        public void SetParent(Transform parent) {
            if (this.parent == null) gameObject.scene.roots.Remove(gameObject);
            else this.parent.children.Remove(this);
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class Rigidbody : Component {
        public Vector3 position => transform.position;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>An axis-aligned box around its object's position.</summary>
    public class BoxCollider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>The host's side of the engine: runs frames as the player loop does.</summary>
    public static class Engine {
        /// <summary>Awake once for each behaviour, Start once when it is enabled, then FixedUpdate,
        /// Update and LateUpdate on the enabled ones, over the active objects of loaded scenes.</summary>
        public static void RunFrame() {
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (var b in Behaviours().Where(b => b.enabled)) Send(b, message);
        }

        internal static IEnumerable<T> Loaded<T>() => SceneManager.scenes.Where(s => s.isLoaded)
            .SelectMany(s => s.roots).SelectMany(o => o.GetComponentsInChildren<T>());

        static List<MonoBehaviour> Behaviours() => Loaded<MonoBehaviour>().ToList();

        /// <summary>Looks the message up on the class and its bases, private ones too.</summary>
        internal static void Send(Component component, string message) {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType) {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null) { method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { W, S, A, D, Space, LeftControl }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>The host holds a key down or lets it go.</summary>
        public static void SetKey(KeyCode key, bool down) {
            if (down) held.Add(key); else held.Remove(key);
        }
    }

    public struct RaycastHit {
        public Vector3 point;
    }

    public static class Physics {
        /// <summary>The nearest box ahead of origin within maxDistance whose layer is in layerMask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = default;
            var hit = false;
            var d = N.Normalize(V(direction));
            foreach (var box in Engine.Loaded<BoxCollider>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0)) {
                var c = V(box.transform.position) - V(origin);
                var t1 = (c - V(box.size) / 2) / d;
                var t2 = (c + V(box.size) / 2) / d;
                var (near, far) = (N.Min(t1, t2), N.Max(t1, t2));
                var distance = MathF.Max(near.X, MathF.Max(near.Y, near.Z));
                if (distance < 0 || distance > MathF.Min(far.X, MathF.Min(far.Y, far.Z)) || distance > maxDistance) continue;
                (hit, maxDistance) = (true, distance);
                hitInfo.point = origin + new Vector3(d.X, d.Y, d.Z) * distance;
            }
            return hit;
        }

        static N V(Vector3 v) => new N(v.x, v.y, v.z);
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            var r = N.Transform(new N(v.x, v.y, v.z), new System.Numerics.Quaternion(q.x, q.y, q.z, q.w));
            return new Vector3(r.X, r.Y, r.Z);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public enum LoadSceneMode { Single, Additive }

    public class Scene {
        internal readonly List<GameObject> roots = new List<GameObject>();
        public string name { get; internal set; }
        public int buildIndex { get; internal set; } = -1;
        public bool isLoaded { get; internal set; }
        public GameObject[] GetRootGameObjects() => roots.ToArray();
    }

    public static class SceneUtility {
        /// <summary>The build settings here hold every created scene; the newest wins a name.</summary>
        public static int GetBuildIndexByScenePath(string scenePath) => SceneManager.scenes.FindLastIndex(s => s.name == scenePath);
    }

    public static class SceneManager {
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static Scene activeScene;

        /// <summary>A loaded scene at the next build index; new objects go into it from now on.</summary>
        public static Scene CreateScene(string name) {
            activeScene = new Scene { name = name, buildIndex = scenes.Count, isLoaded = true };
            scenes.Add(activeScene);
            return activeScene;
        }

        public static Scene GetSceneByBuildIndex(int buildIndex) => scenes.ElementAtOrDefault(buildIndex) ?? new Scene();

        /// <summary>Unity would add a second copy of a loaded scene; this stand-in refuses instead.</summary>
        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) {
            if (scenes[sceneBuildIndex].isLoaded) throw new InvalidOperationException("Scene is loaded already");
            scenes[sceneBuildIndex].isLoaded = true;
        }

        public static void UnloadSceneAsync(int sceneBuildIndex) {
            if (!scenes[sceneBuildIndex].isLoaded) throw new ArgumentException("Scene to unload is invalid");
            scenes[sceneBuildIndex].isLoaded = false;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine), which can't be had here: the scene's objects and
// components, the frame step and the parts of the engine that the game's scripts call. Nothing is
// rendered, heard or simulated: the host (the example or a test) plays the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal static List<GameObject> destroyed = new List<GameObject>();

        /// <summary>
        /// Takes a GameObject and its children out of the scene at the end of the frame, as the
        /// engine does.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component throws an InvalidCastException here, since only GameObjects
            // are taken. Unity's Destroy removes just that component.
            destroyed.Add((GameObject)obj);
        }

        /// <summary>
        /// A deep copy of a GameObject, with its children and components, at a position.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) copy.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>
        /// A Transform type among the components, such as RectTransform, takes the Transform's place.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            Type place = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Attach(place);
            foreach (Type type in components)
                if (type != place) AddComponent(type);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            // Only the whole name matches here. Unity's GameObject.Find also takes a path through
            // the hierarchy, separated by slashes.
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Activating wakes the components that were added while the object was inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            // Only Awake is called here. Unity also calls OnEnable and OnDisable when an object
            // turns on or off.
            if (activeInHierarchy) Wake();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy) Wake();
            return component;
        }

        Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the message, such as OnTriggerEnter2D, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is skipped silently here, while Unity's SendMessage
            // logs an error for it by default.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        internal void Wake()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.awoken) continue;
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        /// <summary>
        /// Removed objects and their components keep their state, and references to them do not
        /// compare equal to null, as destroyed objects do in Unity.
        /// </summary>
        internal void Remove()
        {
            all.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.Remove();
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, transform.GetType());
            copy.tag = tag;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
                if (component != transform) copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            // Fields are copied as they are, so references to the original's children and
            // components, and collections such as Animator parameters, stay shared with the
            // original. Unity's Instantiate points references inside the copied hierarchy at the
            // copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Setting the parent keeps the local position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Unity's parent setter keeps the world position and changes the local one. Here
                // the local position stays as it is, so the world position shifts by the new
                // parent's position.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // The world position here is the sum of the local positions up the chain, with no
            // parent rotation or scale applied as in Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            // The world rotation here is just the local one, while Unity combines it with the
            // parents' rotations.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // This searches direct children only, by exact name, while Unity's Transform.Find also
            // follows slash-separated paths.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// The host's side of the engine: how each level is built, and the frame step.
    /// </summary>
    public static class Host
    {
        public static Action<int> BuildLevel = level => { };

        /// <summary>
        /// Start once, then FixedUpdate and Update, on every enabled script of an active object;
        /// then what was destroyed leaves the scene.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            // FixedUpdate runs here once a frame, whatever the step. Unity runs it at its fixed
            // timestep, which can be zero or more times a frame.
            foreach (string method in new[] { "Start", "FixedUpdate", "Update" })
                foreach (MonoBehaviour behaviour in GameObject.all.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                    if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && GameObject.all.Contains(behaviour.gameObject)
                        && behaviour.started != (method == "Start"))
                    {
                        behaviour.started = true;
                        behaviour.Call(method);
                    }
            foreach (GameObject gameObject in Object.destroyed)
            {
                gameObject.transform.parent = null;
                gameObject.Remove();
            }
            Object.destroyed.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel;

        /// <summary>
        /// Clears the scene and has the host build the level; statics survive.
        /// </summary>
        public static void LoadLevel(int index)
        {
            GameObject.all.Clear();
            loadedLevel = index;
            Host.BuildLevel(index);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    /// <summary>
    /// Set by the host for each frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static bool anyKey, anyKeyDown;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> prefs;

        static PlayerPrefs()
        {
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt");
        }

        /// <summary>
        /// The file that Save writes; setting it reads that file, as a new run of the program does.
        /// </summary>
        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string value;
            return prefs.TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value.ToString();
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        /// <summary>
        /// Changes stay in memory until Save is called, while Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(0x1000001) / 0x1000000;
        }

        /// <summary>
        /// The top end excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return min + (int)((max - min) * random.NextDouble());
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Degrees, turned about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360;
            float cx = (float)Math.Cos(x * h), sx = (float)Math.Sin(x * h), cy = (float)Math.Cos(y * h);
            float sy = (float)Math.Sin(y * h), cz = (float)Math.Cos(z * h), sz = (float)Math.Sin(z * h);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }
    }

    public class RuntimeAnimatorController : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>
    /// Keeps the state it last played and the parameters it was set.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    /// <summary>
    /// Keeps each clip it played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            played.Add(clip);
        }
    }

    /// <summary>
    /// Forces change the velocity at once; the host moves the body.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool freezeRotation;

        public void AddForce(Vector2 force)
        {
            // Unity's default force mode changes the velocity by force divided by mass, times the
            // physics step. Here the whole force is added to the velocity.
            velocity.x += force.x;
            velocity.y += force.y;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class CharacterController : Component { }

    /// <summary>
    /// Every enabled box collider of an active object whose box, centred on its position, meets the
    /// circle or area.
    /// </summary>
    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Overlap((low, high) =>
            {
                float dx = point.x - Math.Clamp(point.x, low.x, high.x), dy = point.y - Math.Clamp(point.y, low.y, high.y);
                return dx * dx + dy * dy <= radius * radius;
            });
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
        {
            return Overlap((low, high) => Math.Min(pointA.x, pointB.x) <= high.x && Math.Max(pointA.x, pointB.x) >= low.x
                && Math.Min(pointA.y, pointB.y) <= high.y && Math.Max(pointA.y, pointB.y) >= low.y);
        }

        static Collider2D[] Overlap(Func<Vector2, Vector2, bool> meets)
        {
            // Box sizes are used as they are here, not scaled by the object's scale as Unity's
            // colliders are.
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>())
                .Where(c => c.enabled && meets(
                    new Vector2(c.transform.position.x - c.size.x / 2, c.transform.position.y - c.size.y / 2),
                    new Vector2(c.transform.position.x + c.size.x / 2, c.transform.position.y + c.size.y / 2)))
                .ToArray();
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100;
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active = new SocialPlatforms.Local();

        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    /// <summary>
    /// The platform in force before another is activated: it has no service, so no one signs in.
    /// </summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }
    }
}

// Buttons only names this namespace.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

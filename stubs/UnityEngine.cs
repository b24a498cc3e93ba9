// Stand-in for the Unity engine: the members that the game's scripts and the example's engine part
// call. Frames, messages, coroutines, scene loading and saving are done for real; rendering, sound
// and the device are not, and what they would show the player is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Only the object's own components are copied, shallowly, and the copy is a root at
            // the original's world position; Unity also clones the children and points references
            // inside the clone at the cloned objects.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                copy.components.Add(c.Copy(copy));
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = null;
            copy.transform.localPosition = original.transform.position;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removal happens at once and children stay in the scene; Unity destroys at the end of
            // the frame and takes the children with it.
            Component component = obj as Component;
            if (component != null)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                Engine.objects.Remove((GameObject)obj);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Activating sends only Awake, to components not yet awoken; Unity also sends
            // OnEnable, and OnDisable on deactivation.
            active = value;
            if (value)
            {
                Engine.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches whole names only; Unity's Find also takes a path such as Parent/Child.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started, destroyed;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        /// <summary>
        /// A plain field: setting it keeps localPosition, while Unity's parent setter keeps the
        /// world position.
        /// </summary>
        public Transform parent;

        public Vector3 position
        {
            // Adds the parents' positions only; Unity's world position also applies each parent's
            // rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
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

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return "(" + Engine.Format(x) + ", " + Engine.Format(y) + ", " + Engine.Format(z) + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color clear
        {
            get { return new Color(0, 0, 0, 0); }
        }

        public override string ToString()
        {
            return "RGBA(" + Engine.Format(r) + ", " + Engine.Format(g) + ", " + Engine.Format(b) + ", " + Engine.Format(a) + ")";
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Print("sound " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 1;
        bool playing;
        double playedAt;
        Color startColor = new Color(1, 1, 1, 1);

        public bool isStopped
        {
            get { return !playing || !loop && Engine.time - playedAt >= duration; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            playing = true;
            playedAt = Engine.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    // The body's inertia is 1 and nothing else moves it, so an impulse adds itself to the angular velocity.
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// angularDrag is held but never slows the body; Unity's physics lowers the angular
        /// velocity by it each step.
        /// </summary>
        public float angularDrag = 0.05f;
        public float angularVelocity;

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque;
        }
    }

    public class Collider : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        // An orthographic camera of size 5 on a 1920 x 1080 screen: 1080 pixels are 10 units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float unit = 10f / 1080;
            return new Vector3(centre.x + (position.x - 960) * unit, centre.y + (position.y - 540) * unit, centre.z + position.z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Input
    {
        internal static readonly bool[] down = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform
        {
            // Always Android in this stub; Unity reports the platform the game runs on.
            get { return RuntimePlatform.Android; }
        }

        public static string persistentDataPath
        {
            get
            {
                // Read from PERSISTENT_DATA_PATH, else a save folder in the working directory,
                // created on each read; Unity gives a fixed folder for each app.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Engine.Print("url " + url);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Kept in PlayerPrefs.txt under persistentDataPath, one key=value a line, written as each value is set.
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        values[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "=" + v.Value));
        }

        /// <summary>
        /// Empty because SetInt writes the file at once; in Unity, values reach disk on Save or
        /// when the app quits.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class ScreenCapture
    {
        // A blank 1 x 1 PNG in place of the rendered screen.
        const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGD4DwABBAEAwS2OUAAAAABJRU5ErkJggg==";

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            Engine.Print("screenshot " + path);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
        public string fileName;
    }

    /// <summary>
    /// The engine's loop, as the host (the example) drives it: the scene list, the frames, the
    /// messages and the coroutines.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int current = -1, pending = -1;
        internal static double time;
        static int frame;
        static bool loading;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // Takes a built object out of the scene, as a prefab or a resource that is never drawn.
        public static T Asset<T>(T asset) where T : Object
        {
            objects.Remove(asset as GameObject);
            return asset;
        }

        public static void AddResource(string path, Object asset)
        {
            Resources.assets[path] = Asset(asset);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        public static void Load(string name)
        {
            Load(SceneIndex(name));
        }

        public static void Load(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Print("scene " + index + " is not in the build");
                return;
            }
            objects.Clear();
            routines.Clear();
            DG.Tweening.Tweener.running.Clear();
            current = index;
            loading = true;
            scenes[index].Value();
            loading = false;
            Print("scene " + scenes[index].Key);
            Wake();
        }

        public static void Tap(int button, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down[button] = true;
            Frame();
        }

        public static void Run(float seconds)
        {
            for (double passed = 0; passed < seconds - 1e-6; passed += FrameTime())
            {
                Frame();
            }
        }

        static float FrameTime()
        {
            return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        }

        /// <summary>
        /// A frame sends only Start and Update, then steps tweens and coroutines; Unity also runs
        /// physics and sends FixedUpdate, LateUpdate and other messages.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime() * Time.timeScale;
            time += Time.deltaTime;
            MonoBehaviour[] live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.isActiveAndEnabled && !behaviour.destroyed)
                {
                    Send(behaviour, "Update");
                }
            }
            DG.Tweening.Tweener.Step(Time.deltaTime);
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && time >= routine.until)
                {
                    Step(routine);
                }
            }
            Array.Clear(Input.down);
            if (pending >= 0)
            {
                int next = pending;
                pending = -1;
                Load(next);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool running;
            try
            {
                running = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Print(e.GetType().Name + ": " + e.Message);
                running = false;
            }
            if (!running)
            {
                routines.Remove(routine);
                return;
            }
            // Any yield but WaitForSeconds waits one frame here; Unity gives others, such as
            // WaitForEndOfFrame or a Coroutine, waits of their own.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frame;
            routine.until = wait == null ? 0 : time + wait.seconds;
        }

        internal static void Wake()
        {
            if (loading)
            {
                return;
            }
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component component in o.components.ToArray())
                {
                    if (o.activeInHierarchy && !component.awoken)
                    {
                        component.awoken = true;
                        Send(component, "Awake");
                    }
                }
            }
        }

        static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Print(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static string Format(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call.
// Unity is the host program and is not rebuilt here; this plain version keeps a scene of
// GameObjects in memory, and the host (example/) sets the screen, touches and time each frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original)
        {
            // Unity's Instantiate copies any Object; this one casts to GameObject, so anything
            // else throws an InvalidCastException.
            return ((GameObject)original).Clone();
        }

        // destroys a GameObject (with its children) or removes a Component; null is ignored
        public static void Destroy(Object obj)
        {
            // this removes at once, while Unity destroys at the end of the current frame; the
            // object leaves FindObjectsOfType and GameObject.Find immediately.
            if (obj is GameObject)
                ((GameObject)obj).Remove();
            else if (obj is Component)
                ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        // the live GameObjects, or the live components of a type
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in GameObject.live.ToArray())
            {
                if (type == typeof(GameObject))
                    found.Add(g);
                else
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c))
                            found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        static Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();

        internal List<Component> components = new List<Component>();
        string objectName;
        bool alive;
        public Transform transform;

        public GameObject(string name)
        {
            transform = AddComponent<Transform>();
            live.Add(this);
            alive = true;
            this.name = name;
        }

        public override string name
        {
            get { return objectName; }
            set
            {
                if (objectName != null && byName.ContainsKey(objectName))
                    byName[objectName].Remove(this);
                objectName = value;
                if (!alive)
                    return;
                if (!byName.ContainsKey(value))
                    byName[value] = new List<GameObject>();
                byName[value].Add(this);
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // a live object by name
        public static GameObject Find(string name)
        {
            List<GameObject> list;
            if (byName.TryGetValue(name, out list) && list.Count > 0)
                return list[0];
            return null;
        }

        internal GameObject Clone()
        {
            // unlike Unity, child objects are not copied: the cloned Transform starts with no
            // parent and an empty child list.
            GameObject copy = new GameObject(name + "(Clone)");
            copy.components.Clear();
            foreach (Component c in components)
                copy.components.Add(c.CloneTo(copy));
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = transform.position;
            return copy;
        }

        internal void Remove()
        {
            if (!alive)
                return;
            alive = false;
            live.Remove(this);
            byName[objectName].Remove(this);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Remove();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Transform transform { get { return gameObject.transform; } }

        public Renderer renderer { get { return gameObject.renderer; } }

        public Collider collider { get { return gameObject.collider; } }

        public Camera camera { get { return gameObject.GetComponent<Camera>(); } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        // the world position follows the parent
        public Vector3 position
        {
            // unlike Unity, a parent's rotation and scale are ignored; the world position is the
            // parent's position plus the local offset.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localPosition { get { return local; } set { local = value; } }

        // keeps the world position, as Unity does
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }

        public void Translate(float x, float y, float z)
        {
            position = position + new Vector3(x, y, z);
        }

        internal override Component CloneTo(GameObject owner)
        {
            Transform copy = (Transform)base.CloneTo(owner);
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class Renderer : Component
    {
        Material shared;
        Material own;

        // the renderer's own copy: changing it leaves the shared material alone
        public Material material
        {
            get
            {
                if (own == null)
                    own = shared == null ? new Material() : new Material(shared);
                return own;
            }
            set { shared = value; own = null; }
        }

        internal override Component CloneTo(GameObject owner)
        {
            Renderer copy = (Renderer)base.CloneTo(owner);
            if (own != null)
                copy.own = new Material(own);
            return copy;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public void SetTextureOffset(string property, Vector2 offset)
        {
            offsets[property] = offset;
        }

        public void SetTextureScale(string property, Vector2 scale)
        {
            scales[property] = scale;
        }
    }

    // an orthographic camera looking straight down: screen right is world +x, screen up is world +z
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float Unit()
        {
            return 2 * orthographicSize / Screen.height;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // unlike a Unity camera, its rotation and projection are ignored; the screen point's z
            // is taken as depth straight down from the camera's height.
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit(), c.y - p.z, c.z + (p.y - Screen.height / 2f) * Unit());
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / Unit(), Screen.height / 2f + (p.z - c.z) / Unit(), c.y - p.y);
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // a device: this one only records what plays, and a clip that does not loop ends after its length
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake = true;
        public List<string> played = new List<string>();
        float started = -1;

        public bool isPlaying
        {
            get { return started >= 0 && clip != null && (loop || Time.time - started < clip.length); }
        }

        public void Play()
        {
            started = Time.time;
            if (clip != null)
                played.Add(clip.name);
        }

        public void Stop()
        {
            started = -1;
        }

        public void Pause()
        {
            started = -1;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot.name);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
        public static float dpi;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // the host sets the touches of each frame
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    // the host advances the time each frame
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Random
    {
        /// <summary>
        /// starts from seed 0, so every run draws the same values, while Unity seeds differently at
        /// each start; setting seed restarts the generator.
        /// </summary>
        static System.Random generator = new System.Random(0);
        static int randomSeed;

        public static int seed
        {
            get { return randomSeed; }
            set { randomSeed = value; generator = new System.Random(value); }
        }

        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1E-44f);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
                return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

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

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public static Color red { get { return new Color(1, 0, 0); } }

        public static Color white { get { return new Color(1, 1, 1); } }

        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static event Action quitting;

        // the desktop game keeps its campaigns in the current folder
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }
}

// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// and the example call, and a frame loop (Time.Run) that does the engine's part of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The first T on an object of the current scene that is active in hierarchy.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.ActiveComponents().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The current scene's objects, in the order they were made; LoadScene empties it.
        /// </summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        /// <summary>
        /// The components of the current scene's objects that are active in hierarchy.
        /// </summary>
        internal static IEnumerable<Component> ActiveComponents()
        {
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Awaken();
        }

        /// <summary>
        /// Sends Awake to each script that is active in hierarchy for the first time, here and below.
        /// </summary>
        void Awaken()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                script.Send("Awake");
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Awaken();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Awaken();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's components of type T, then those of its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
                .SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }

        /// <summary>
        /// Calls the named method, with value, on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Calls the named method of this script, private ones too, if it has one.
        /// </summary>
        internal void Send(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }

        /// <summary>
        /// Calls the named method after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Time.invokes.Add((Time.time + time, this, methodName));
        }

        /// <summary>
        /// Drops this script's pending Invokes of the named method.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            Time.invokes.RemoveAll(i => i.script == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime;
        internal static float time;
        internal static readonly List<(float due, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();

        /// <summary>
        /// Stand-in only: runs that many seconds of frames at 60 frames a second. Each frame sends
        /// Start to scripts that have not started, Update to every enabled script on an active
        /// object, then calls the Invokes that are due, earliest first.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            {
                deltaTime = timeScale / 60f;
                time += deltaTime;
                List<MonoBehaviour> scripts = GameObject.ActiveComponents().OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
                foreach (MonoBehaviour script in scripts.Where(s => !s.started))
                {
                    script.started = true;
                    script.Send("Start");
                }
                foreach (MonoBehaviour script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
                {
                    script.Send("Update");
                }
                while (invokes.Any(i => i.due <= time))
                {
                    var next = invokes.Where(i => i.due <= time).MinBy(i => i.due);
                    invokes.Remove(next);
                    next.script.Send(next.method);
                }
            }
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

        public override string ToString()
        {
            return $"({x}, {y}, {z})";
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
    }

    /// <summary>
    /// Blank placeholder for art.
    /// </summary>
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Each renderer has its own material.
        /// </summary>
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animation : Behaviour
    {
        string playing;

        public void Play(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string animation)
        {
            return playing == animation;
        }
    }

    /// <summary>
    /// Blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Sound is a blank placeholder: nothing is heard.
        /// </summary>
        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    /// <summary>
    /// Kept in memory for the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        /// <summary>
        /// Clamped to 0..1, as Unity clamps it.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        /// <summary>
        /// Stand-in only: the code that builds a scene, in place of Unity's scene file.
        /// </summary>
        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Ends the current scene's objects and pending Invokes, then builds the named scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            GameObject.scene.Clear();
            Time.invokes.Clear();
            active.name = name;
            if (builders.TryGetValue(name, out Action build))
            {
                build();
            }
        }
    }
}

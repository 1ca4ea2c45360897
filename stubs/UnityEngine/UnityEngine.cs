// A stand-in for the Unity engine, a host that is not rebuilt: only what src/ and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        readonly List<IEnumerator> routines = new List<IEnumerator>();
        bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(routine);
        }

        // One frame of the player loop: Start once before the first Update, then Update, then the coroutines.
        public static void RunFrame(IEnumerable<GameObject> scene)
        {
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ForEach(b => b.Call("Update"));
            behaviours.ForEach(b => b.routines.RemoveAll(r => !r.MoveNext()));
        }

        void Call(string method)
        {
            // Only non-public methods are found, so a public Start or Update is never called in
            // this stub, while Unity calls them whatever their access.
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate(float x, float y, float z)
        {
            Vector3 move = rotation * new Vector3(x, y, z);
            position = new Vector3(position.x + move.x, position.y + move.y, position.z + move.z);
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

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Angles are stored as given, so eulerAngles can read -90 here, while Unity's lie from 0
        /// to 360.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        // Turns v about z, then x, then y, as Unity does.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double x = q.eulerAngles.x * Math.PI / 180, y = q.eulerAngles.y * Math.PI / 180, z = q.eulerAngles.z * Math.PI / 180;
            double a = v.x * Math.Cos(z) - v.y * Math.Sin(z), b = v.x * Math.Sin(z) + v.y * Math.Cos(z);
            double c = b * Math.Sin(x) + v.z * Math.Cos(x);
            return new Vector3((float)(a * Math.Cos(y) + c * Math.Sin(y)), (float)(b * Math.Cos(x) - v.z * Math.Sin(x)), (float)(c * Math.Cos(y) - a * Math.Sin(y)));
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<object> held = new HashSet<object>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetMouseButton(int button) => held.Contains(button);

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step per frame, unlike Unity, where it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1366, height = 768;

        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Viewer")).FullName;
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Image image;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                image = Image.FromStream(new MemoryStream(data));
            }
            catch (ArgumentException)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            image.Save(png, ImageFormat.Png);
            return png.ToArray();
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class WWW
    {
        public bool isDone = true;
        public string error;
        public Texture2D texture = new Texture2D(2, 2);

        /// <summary>
        /// The download runs to the end inside the constructor and isDone starts true, while
        /// Unity's WWW loads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                texture.LoadImage(new WebClient().DownloadData(url));
            }
            catch (WebException e)
            {
                error = e.Message;
            }
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The wait is dropped: each coroutine resumes once per frame whatever it yielded, while
        /// Unity resumes it after the given seconds.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current;
        public bool pointerOverGameObject;

        public bool IsPointerOverGameObject() => pointerOverGameObject;
    }
}

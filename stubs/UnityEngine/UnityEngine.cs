// A stand-in for the Unity engine: only the members that the clock's scripts call, and the little
// that the player (example/) needs to run them. It draws nothing, plays no sound and decodes no image.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject() { transform = AddComponent<Transform>(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public class MonoBehaviour : Component
    {
        bool started;
        readonly Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();

        public void StartCoroutine(IEnumerator routine) => Safely(() => Resume(routine));

        void Resume(IEnumerator routine)
        {
            coroutines.Remove(routine);
            if (routine.MoveNext()) coroutines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        void Call(string message) => Safely(() => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));

        // One frame of the player: Start once, then Update, then the coroutines whose wait is over.
        public static void RunFrame(params GameObject[] scene)
        {
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in behaviours) b.Call("Update");
            foreach (MonoBehaviour b in behaviours)
                foreach (IEnumerator routine in b.coroutines.Where(c => c.Value <= Time.time).Select(c => c.Key).ToList()) Safely(() => b.Resume(routine));
            Input.EndFrame();
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color { public float r, g, b, a; }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
    }

    public class Texture { public int width, height; }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Both sizes are ignored and stay 0 until LoadImage runs, unlike Unity, where a new
        /// texture takes the given width and height at once.
        /// </summary>
        public Texture2D(int width, int height) { }

        // Keeps the size from the PNG's header; no pixels are decoded.
        public bool LoadImage(byte[] data)
        {
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public enum AudioType { MPEG }

    public class AudioClip { public string name; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// In this stub isPlaying never turns false again, unlike Unity, where it does once the
        /// clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public enum KeyCode { Space, R, S, T, G, UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = held;

        public static void Hold(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        internal static void EndFrame() => heldBefore = held;
    }

    /// <summary>
    /// Here this is a field that the player and the tests set, unlike Unity's read-only Time.time,
    /// which the engine advances each frame.
    /// </summary>
    public static class Time { public static float time; }

    public static class Application
    {
        public static string dataPath;
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static int targetFrameRate = -1;
        public static bool quitCalled;
        /// <summary>
        /// This stub only sets a flag that the player's loop and the tests read, unlike a Unity
        /// build, which closes.
        /// </summary>
        public static void Quit() => quitCalled = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
        public int fontSize;
    }

    public class Outline : Component
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }

    public class RawImage : Component { public Texture texture; }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { Success, ConnectionError }

        public string url;
        public Result result;

        // Reads local files only: there is no network.
        public UnityWebRequest SendWebRequest()
        {
            result = File.Exists(url) ? Result.Success : Result.ConnectionError;
            return this;
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => new UnityWebRequest { url = uri };
    }

    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www) => new AudioClip { name = Path.GetFileName(www.url) };
    }
}

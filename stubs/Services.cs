// Stand-in for the Unity engine (not Unity's code): time, log, saved settings, touch, screen,
// resources, sound, GUI drawing, sprites, JSON, and AndroidJavaClass standing in for the ad and
// analytics plug-in. No renderer and no sound device: what would be drawn or played is kept or
// printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    /// <summary>Settings kept with their type, in memory and, when the host names one, in a file.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (file == null || !File.Exists(file)) return;
            foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')))
                values[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[0] == "f" ? float.Parse(f[2]) : (object)f[2];
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + p.Value));
        }

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            values.Clear();
            if (file != null) File.WriteAllText(file, "");
        }
    }

    /// <summary>The touch, set by the host: down and up last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool button, down, up;
        /// <summary>
        /// The button number is ignored, so every button reads the same touch, whereas Unity tracks
        /// each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int b) { return down; }
        public static bool GetMouseButton(int b) { return button; }
        public static bool GetMouseButtonUp(int b) { return up; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity's Screen.width and height report the actual window or display.
        /// </summary>
        public const int width = 1280, height = 720;
    }

    /// <summary>Blank assets named after the files under Assets/Resources.</summary>
    public static class Resources
    {
        public static string root = FindRoot(AppContext.BaseDirectory);

        static string FindRoot(string dir)
        {
            string here = Path.Combine(dir, "Assets", "Resources");
            return Directory.Exists(here) || Path.GetDirectoryName(dir.TrimEnd('/')) == null ? here : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
        }

        public static Object Load(string path)
        {
            string found = Directory.Exists(root) ? Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/') == path) : null;
            if (found == null) return null;
            string name = Path.GetFileNameWithoutExtension(found);
            if (Path.GetExtension(found) == ".prefab") return Engine.Prefab(new GameObject(name));
            // Any file that is not a prefab comes back as an empty AudioClip, whereas Unity loads
            // each asset as its own type.
            return new AudioClip { name = name };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Console.WriteLine("audio: " + name + " plays " + clip.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class GUI
    {
        public static readonly List<(Rect, Texture)> drawn = new List<(Rect, Texture)>();
        public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image)); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Component { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
    }

    /// <summary>The ad and analytics plug-in: prints each call; a call that returns a string gets
    /// what the host set for that method and first argument, else "".</summary>
    public class AndroidJavaClass
    {
        public static readonly Dictionary<string, string> answers = new Dictionary<string, string>();

        public AndroidJavaClass(string className) { }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("plug-in: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return (T)(object)(answers.TryGetValue(methodName + " " + args[0], out string reply) ? reply : "");
        }
    }
}

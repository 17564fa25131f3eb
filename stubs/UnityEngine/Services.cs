// Plain stand-in for the Unity engine: time, input, camera, colliders, assets, settings and the
// device and service stand-ins, which print one line saying what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return Engine.Time; } }
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
    }

    /// <summary>A touch screen with one pointer, pressed and moved by the host; a mouse, with no touches, where
    /// Engine.TouchScreen is false.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }

        public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseDown; }

        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }

        public static Touch[] touches
        {
            get { return Engine.TouchScreen && Engine.MouseDown ? new[] { new Touch() } : new Touch[0]; }
        }
    }

    /// <summary>The main camera: orthographic at (0, 0, -10), 1280x720 pixels, 72 pixels a unit.</summary>
    public class Camera
    {
        private const float PixelsPerUnit = 72, Width = 1280, Height = 720, Z = -10;

        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, Z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(p.x * PixelsPerUnit + Width / 2, p.y * PixelsPerUnit + Height / 2, p.z - Z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>The box turned with the object: centre = position + offset, both by its rotation.</summary>
        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 half = r * new Vector3(size.x / 2, size.y / 2);
                Vector3 otherHalf = r * new Vector3(size.x / 2, -size.y / 2);
                var extent = new Vector3(Math.Max(Math.Abs(half.x), Math.Abs(otherHalf.x)), Math.Max(Math.Abs(half.y), Math.Abs(otherHalf.y)));
                return new Bounds(transform.position + r * (Vector3)offset, extent * 2);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only the point test (a zero direction) is met: the collider under the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Engine.Hit(origin) };
        }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Art is blank: a sprite has a name and no pixels.</summary>
    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Material(Shader shader) { }
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Engine.Say("AudioSource.Play " + name);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Engine.Say("Handheld.Vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Say(message == null ? "Null" : message.ToString());
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static bool runInBackground { get; set; }

        /// <summary>The folder of the game's assemblies, where the build copied its Resources.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>From the current UI culture: ru, be and uk, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "be": return SystemLanguage.Belarusian;
                    case "uk": return SystemLanguage.Ukrainian;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name);
        }

        public static void OpenURL(string url)
        {
            Engine.Say("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.Say("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Resources
    {
        /// <summary>A TextAsset read from Resources/&lt;path&gt;.txt under dataPath, null when there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in the folder that PLAYERPREFS_DIR names, else in the user's local
    /// application-data folder, and written on every change, so it survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;

        private static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in");
                return Path.Combine(dir, "PlayerPrefs.json");
            }
        }

        private static Store Data
        {
            get
            {
                if (_store == null)
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return _store;
            }
        }

        /// <summary>Drops what was read, so the next access reads the file again.</summary>
        internal static void Forget()
        {
            _store = null;
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key)
        {
            return Data.Ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Data.Ints[key] = value;
            Save();
        }

        public static string GetString(string key)
        {
            return Data.Strings.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Data.Strings[key] = value;
            Save();
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    /// <summary>
    /// A real HTTP GET of its URL. A coroutine that yields it holds up its next frame until the
    /// download ends, as the frames run faster than the network.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly System.Threading.Tasks.Task<string> _download;

        public WWW(string url)
        {
            _download = Client.GetStringAsync(url);
        }

        internal void Finish()
        {
            ((IAsyncResult)_download).AsyncWaitHandle.WaitOne();
        }

        /// <summary>The body, or empty when the download failed.</summary>
        public string text { get { return _download.IsCompletedSuccessfully ? _download.Result : ""; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, from the host's builder of that name.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}

// Stand-in for Unity's engine: application, screen, time, input, log, player prefs, downloads,
// scenes, the Android device, and the rendering and physics components as plain data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WebGLPlayer }
    public enum ScreenOrientation { Portrait, LandscapeLeft }
    public enum KeyCode { Escape }
    public enum SystemLanguage
    {
        Arabic, Catalan, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hebrew,
        Hungarian, Indonesian, Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Romanian, Russian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        internal static RuntimePlatform m_Platform = RuntimePlatform.LinuxPlayer;
        internal static SystemLanguage m_Language = Enum.TryParse(System.Globalization.CultureInfo.CurrentUICulture.Parent.EnglishName, out SystemLanguage l) ? l : SystemLanguage.English;
        internal static bool m_Editor;

        /// <summary>
        /// Fixed at true even when isEditor is set, unlike Unity, where it is false in the editor
        /// outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return m_Editor; } }
        public static RuntimePlatform platform { get { return m_Platform; } }
        public static SystemLanguage systemLanguage { get { return m_Language; } }

        /// <summary>The browser's stand-in: prints the address and keeps it for the host.</summary>
        public static void OpenURL(string url)
        {
            Host.openedUrls.Add(url);
            Console.WriteLine("[browser] " + url);
        }
        public static void Quit() { Host.applicationQuit(); }
    }

    public static class Screen
    {
        internal static int m_Width = 1024, m_Height = 600;
        public static int width { get { return m_Width; } }
        public static int height { get { return m_Height; } }
    }

    public static class Time
    {
        internal static float m_Time, m_DeltaTime, m_Realtime;
        public static float timeScale = 1;
        public static float time { get { return m_Time; } }
        public static float deltaTime { get { return m_DeltaTime; } }
        public static float realtimeSinceStartup { get { return m_Realtime; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
    }

    public static class Debug
    {
        internal static bool m_Debug;
        public static bool isDebugBuild { get { return m_Debug; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    /// <summary>Kept in a JSON file whose path the host sets, so values last across runs.</summary>
    public static class PlayerPrefs
    {
        private static string m_Path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, string> values;

        internal static string path { get { return m_Path; } set { m_Path = value; values = null; } }
        private static Dictionary<string, string> all
        {
            get
            {
                return values = values ?? (File.Exists(m_Path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(m_Path)) : new Dictionary<string, string>());
            }
        }

        public static bool HasKey(string key) { return all.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return all.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { all[key] = value; }
        public static void Save() { File.WriteAllText(m_Path, JsonConvert.SerializeObject(all)); }
    }

    /// <summary>Downloads for real; the player loop finishes it at the next frame.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<byte[]> task;
        private byte[] bytes;
        private Texture2D m_Texture;

        public WWW(string url)
        {
            task = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath)) : client.GetByteArrayAsync(url);
            Host.downloads.Add(this);
        }

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return m_Texture = m_Texture ?? Texture2D.decode(bytes); } }

        internal void finish()
        {
            try { bytes = task.GetAwaiter().GetResult(); }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Unity shows an 8x8 placeholder for data it cannot decode.</summary>
        internal static Texture2D decode(byte[] bytes)
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromMemory(bytes);
                return new Texture2D(image.Width, image.Height);
            }
            catch (Exception) { return new Texture2D(8, 8); }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Ignores rect and pivot, unlike Unity's Sprite.Create, which uses them to choose the
        /// sprite's area of the texture and its pivot point.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(params string[] colorProperties) { foreach (var p in colorProperties) colors[p] = Color.white; }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public bool HasProperty(string property) { return colors.ContainsKey(property); }
        public Color GetColor(string property) { return colors[property]; }
        public void SetColor(string property, Color color) { colors[property] = color; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        private bool instanced;
        /// <summary>This renderer's own instances, copied from the shared materials on first use.</summary>
        public Material[] materials
        {
            get
            {
                // Returns the renderer's own array, so storing into an element changes the
                // renderer, unlike Unity, whose materials returns a copy of the array.
                if (!instanced) { sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray(); instanced = true; }
                return sharedMaterials;
            }
        }
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { sharedMaterials = new[] { new Material(value) }; instanced = true; }
        }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }
    public class AudioListener : Behaviour { }
    public class Projector : Behaviour { public float orthographicSize, aspectRatio; }
    public class LensFlare : Behaviour { public float brightness; }
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float[] layerCullDistances = new float[32];
        /// <summary>
        /// Gives the first Camera found on an active object, with no tag check, and it may be a
        /// disabled one, unlike Unity, whose Camera.main returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    /// <summary>The Android device's stand-in: it answers DeviceIdGenerator with an id of this machine.</summary>
    public class AndroidJavaObject
    {
        internal readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        /// <summary>
        /// Ignores the arguments and runs no Java code, unlike Unity, which calls the Java method.
        /// It returns a new object named by joining the class and method names, so a T that an
        /// AndroidJavaObject cannot be cast to makes the cast throw.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(className + "." + methodName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            return (T)(object)(methodName == "getString" && args.Contains("android_id") ? id.Substring(0, Math.Min(16, id.Length)) : null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Host.scenes.Count; } }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.requestScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.requestScene(sceneName); }
    }
}

// Stand-in for Unity's runtime services and built-in components: PlayerPrefs, Time, Input, Debug,
// Application, Screen, SystemInfo, AudioSettings, SceneManager, materials, lights, cameras,
// colliders, rigid bodies and immediate-mode GUI. Plain values: nothing is drawn or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    // Kept in memory, and written on each change to UNITY_PREFS_FILE (a "key=value" line each).
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new();
        static string File => Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");

        static PlayerPrefs()
        {
            if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
                foreach (var l in System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')))
                    prefs[l[..l.IndexOf('=')]] = l[(l.IndexOf('=') + 1)..];
        }

        static void Set(string key, string value)
        {
            if (value == null) prefs.Remove(key); else prefs[key] = value;
            Save();
        }

        static void Save()
        {
            if (!string.IsNullOrEmpty(File)) System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => Set(key, null);
        public static void DeleteAll() { prefs.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? v : defaultValue;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// This is a fixed step added on each Frame, unlike Unity, where deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public enum KeyCode { None, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        /// <summary>
        /// A key counts only during the frame in which the host put it in Engine.keys, since Frame
        /// clears the set. GetKey and GetKeyDown both give that one frame, while in Unity GetKey
        /// stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width = 1920, height = 1080;
        public static Resolution currentResolution => new() { width = width, height = height };
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }
    public enum NPOTSupport { None, Restricted, Full }

    // This machine's values where .NET gives them; for graphics, a machine with no graphics device.
    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => RuntimeInformation.OSArchitecture.ToString();
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static OperatingSystemFamily operatingSystemFamily =>
            OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Other;
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 0;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        public static string graphicsDeviceName = "Null Device", graphicsDeviceType = "Null", graphicsDeviceVendor = "", graphicsDeviceVersion = "NULL 1.0";
        public static int graphicsDeviceID, graphicsDeviceVendorID, graphicsMemorySize, graphicsPixelFillrate = -1, graphicsShaderLevel, supportedRenderTargetCount;
        public static NPOTSupport npotSupport;
        public static bool supports3DTextures, supportsComputeShaders, supportsImageEffects, supportsInstancing, supportsLocationService,
            supportsRenderTextures, supportsRenderToCubemap, supportsShadows, supportsStencil;
    }

    public enum AudioSpeakerMode { Raw, Mono, Stereo, Quad, Surround, Mode5point1, Mode7point1, Prologic }

    public struct AudioConfiguration { public AudioSpeakerMode speakerMode; }

    public static class AudioSettings
    {
        static AudioConfiguration config = new() { speakerMode = AudioSpeakerMode.Stereo };
        public static AudioSpeakerMode speakerMode { get => config.speakerMode; set => config.speakerMode = value; }
        public static AudioConfiguration GetConfiguration() => config;
        public static bool Reset(AudioConfiguration c) { config = c; return true; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new();
        /// <summary>
        /// Every name gives a new shader, unlike Unity, which returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) => new() { name = name };
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect, pivot and pixelsPerUnit are ignored, unlike Unity, which builds the sprite
        /// from that part of the texture with that pivot and scale.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new() { texture = texture, name = texture.name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        Dictionary<string, Vector2> offsets = new(), scales = new();
        Dictionary<int, float> floats = new();
        public Material(Shader shader) { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            offsets = new(source.offsets);
            scales = new(source.scales);
            floats = new(source.floats);
        }
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var v) ? v : new Vector2(1, 1);
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new((Shader)null);
        bool instanced;
        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class GUILayer : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public float height = 2;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        // A velocity change about the body's own axes, capped at maxAngularVelocity.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var v = angularVelocity + torque;
            angularVelocity = v.magnitude > maxAngularVelocity ? v * (maxAngularVelocity / v.magnitude) : v;
        }
    }

    public class GUISkin { public Font font; }
    public class GUILayoutOption { }

    // Layout draws nothing; a button is true once when the host clicked its label or texture.
    public static class GUI
    {
        public static GUISkin skin = new();
        public static Color backgroundColor;
        /// <summary>
        /// The position plays no part, unlike Unity, which reacts only to a click inside that rect.
        /// </summary>
        public static bool Button(Rect position, Texture image) => Engine.GuiButton(image ? image.name : "");
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Height(float height) => new();
        public static void Label(string text) => Engine.guiDrawn.Add(text);
        public static bool Button(string text, params GUILayoutOption[] options) => Engine.GuiButton(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        // Takes "Name" or "Scenes/Name"; the host builds it at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
        public static Scene GetActiveScene() => new() { name = Engine.sceneName };
    }
}

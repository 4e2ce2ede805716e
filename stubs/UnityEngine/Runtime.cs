// Stand-in for Unity's runtime services: Time, Screen, Input, PlayerPrefs, Application,
// Resources, the yield instructions, Debug and SystemInfo. Not Unity: written from what the
// project's code calls. The host sets what a device would (screen, touches, keys, the device's
// model, the prefs file) in Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1.0f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static int sleepTimeout = 0;
    }

    public enum KeyCode { Return, Escape, Pause, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, Menu }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> s_touches = new List<Touch>();

        // The keys held down, with the frame that each went down in
        internal static readonly Dictionary<KeyCode, int> s_keys = new Dictionary<KeyCode, int>();

        public static Touch[] touches
        {
            get { return s_touches.ToArray(); }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_keys.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_keys.TryGetValue(key, out frame) && frame == Time.frameCount;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values = null;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = File.Exists(Engine.PlayerPrefsPath) ?
                        JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Engine.PlayerPrefsPath)) :
                        new Dictionary<string, JsonElement>();
                }
                return s_values;
            }
        }

        internal static void Unload()
        {
            s_values = null;
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0.0f)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.PlayerPrefsPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Engine.PlayerPrefsPath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Android, unlike Unity, which reports the platform the player runs on.
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            // Always false, unlike Unity, which is true while running in the editor.
            get { return false; }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        // The level's objects are built by the builder the host registered for it
        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.Schedule(0.0f, true, () =>
            {
                Engine.BuildScene(Engine.Levels[index]);
                op.isDone = true;
            });
            return op;
        }
    }

    public static class Resources
    {
        static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        static TextAsset Read(string file)
        {
            TextAsset asset = new TextAsset();
            asset.name = Path.GetFileNameWithoutExtension(file);
            asset.text = File.ReadAllText(file);
            return asset;
        }

        /// <summary>
        /// Every file loads as a TextAsset here, unlike Unity, which gives each asset its own type.
        /// </summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path));
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                {
                    return Read(file);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            List<Object> assets = new List<Object>();
            string dir = Path.Combine(Folder, path);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    assets.Add(Read(file));
                }
            }
            return assets.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            return op;
        }
    }

    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true, unlike Unity, which gives false in release players.
            get { return true; }
        }

        public static void Log(object message)
        {
            Engine.Log.WriteLine(message);
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// From here the graphics values are fixed, unlike Unity, which reads them from the device.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int graphicsPixelFillrate { get { return 0; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static string deviceName { get { return Environment.MachineName; } }

        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }

        public static string deviceModel
        {
            get
            {
                if (Engine.DeviceModel != null)
                {
                    return Engine.DeviceModel;
                }

                const string product = "/sys/class/dmi/id/product_name";
                return File.Exists(product) ? File.ReadAllText(product).Trim() : RuntimeInformation.OSDescription;
            }
        }
    }
}

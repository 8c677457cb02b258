// Stand-in for Unity's engine (UnityEngine), which can't be had here: time, input, application,
// logging, camera, audio, particles and scene loading, as far as the game's scripts call them.
// Input comes from the keys that the host holds; the camera projects with no renderer behind it;
// audio sources keep their state and play no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time;
        internal static float s_FixedTime;
        internal static float s_DeltaTime;
        internal static bool s_InFixedStep;
        internal static int s_FrameCount;
        internal static float s_RealTime;

        /// <summary>Scaled game time; inside FixedUpdate, the fixed steps' time.</summary>
        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        /// <summary>The fixed step inside FixedUpdate, else the scaled frame time.</summary>
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }

        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get { return s_FrameCount; } }
        public static float realtimeSinceStartup { get { return s_RealTime; } }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97, D = 100, R = 114, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public static class Input
    {
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        internal static void Hold(KeyCode key)
        {
            if (s_Held.Add(key))
                s_Down.Add(key);
        }

        internal static void Release(KeyCode key) { s_Held.Remove(key); }
        internal static void EndFrame() { s_Down.Clear(); }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }

        /// <summary>True only in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical":
                    return Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
                case "Jump":
                    return Axis(KeyCode.Space, KeyCode.Space);
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        internal static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static int targetFrameRate = -1;
        public static string version { get { return "1.0"; } }

        /// <summary>A non-Windows player.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string persistentDataPath { get { return s_PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>No network here.</summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        /// <summary>Prints the URL that it was asked to open.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }

        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.s_Objects)
                {
                    if (!go.IsAlive || go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        /// <summary>A plain perspective projection onto the screen, in pixels; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float depth = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(Screen.width / 2f + local.x / depth * focal, Screen.height / 2f + local.y / depth * focal, local.z);
        }
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom,
    }

    public class AudioClip : Object
    {
        internal float m_Length;

        public float length { get { return m_Length; } }
    }

    /// <summary>Keeps what is set on it; Play starts it, and it plays until Stop or, when it
    /// doesn't loop, until its clip's length has passed in real time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float spread;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        bool m_Playing;
        float m_StartedAt;

        public bool isPlaying
        {
            get { return m_Playing && (loop || clip == null || Time.realtimeSinceStartup - m_StartedAt < clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { m_Playing = false; }
    }

    /// <summary>No particles are simulated, so a system is always stopped.</summary>
    public class ParticleSystem : Component
    {
        public bool isStopped { get { return true; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    /// <summary>No scene files exist: Single unloads every object that DontDestroyOnLoad did not
    /// keep; Additive adds nothing.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Debug.Log("LoadScene " + sceneName + " " + mode);
            if (mode == LoadSceneMode.Single)
                EngineHost.DestroyRoots(true);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    /// <summary>Namespace stand-in; no UGUI event system runs here.</summary>
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>Namespace stand-in; the game's UI is FairyGUI.</summary>
    public class Selectable : MonoBehaviour
    {
    }
}

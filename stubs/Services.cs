// Stand-in for the game engine's services and the headset SDK (not the real ones): input and time as
// the host sets them, scene loading, quit, URL, clipboard and preferences in memory, each of which
// writes one line saying what it was asked, and the headset's state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab, Space, Escape, H, I, T, LeftAlt, RightAlt, KeypadPlus, KeypadMinus,
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7,
        Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7
    }

    /// <summary>The host sets each frame's input: a key pressed in a frame is down and held in it.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly bool[] buttonsDown = new bool[3], buttonsUp = new bool[3];
        internal static float wheel;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];
        public static bool GetMouseButtonUp(int button) => buttonsUp[button];
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            EngineHost.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("Application: open URL " + url);
    }

    public static class GUIUtility
    {
        static string buffer = "";

        public static string systemCopyBuffer
        {
            get => buffer;
            set => Console.WriteLine("Clipboard: copied " + (buffer = value));
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Console.WriteLine($"PlayerPrefs: {key} = {value}");
        }

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is changed at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("SceneManager: load " + sceneName);
            EngineHost.sceneToLoad = sceneName;
        }
    }
}

namespace UnityEngine.VR
{
    public enum VRDeviceType { None, Oculus }

    /// <summary>No headset is present unless the host says so.</summary>
    public static class VRDevice
    {
        public static bool isPresent { get; internal set; }
        public static string model { get; internal set; } = "";
    }

    public static class VRSettings
    {
        public static bool enabled { get; set; }
        public static bool showDeviceView { get; set; }
        public static VRDeviceType loadedDevice { get; set; }
        public static float renderScale { get; set; } = 1;
    }
}

/// <summary>Stand-in for the headset SDK's manager: only whether a headset is present.</summary>
public class OVRManager
{
    public static bool isHmdPresent { get; internal set; }
}

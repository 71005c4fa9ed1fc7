// Stand-in of the Unity engine (not Unity's code): input, time, preferences, application, screen,
// log and the immediate-mode GUI slider, as Host sets and runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode? key;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This equals deltaTime here, where Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
    }

    // Kept in memory; a missing key reads 0 or "".
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Host.Load(name);
        public static void LoadLevel(int index) => Host.Load(index);
        public static void Quit() => Debug.Log("Application.Quit()");
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL(" + url + ")");
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
        public static float dpi { get; set; } = 240;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.Add(message?.ToString());
            Console.WriteLine(message);
        }

        /// <summary>
        /// This draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        // While the mouse is held inside the rect (y from the top), the value under the mouse.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            if (!Input.GetMouseButton(0) || x < position.x || x > position.x + position.width || y < position.y || y > position.y + position.height)
                return value;
            return leftValue + (x - position.x) / position.width * (rightValue - leftValue);
        }
    }
}

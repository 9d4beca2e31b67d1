// A stand-in for the Unity engine: time, input, screen, application, debug output and sound records.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        static float frameDelta;
        internal static float fixedOwed;
        internal static bool inFixedStep;
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }
        public static float unscaledDeltaTime { get { return frameDelta; } }
        internal static void BeginFrame(float dt)
        {
            frameDelta = dt;
            unscaledTime += dt;
            time += dt * timeScale;
            fixedOwed += dt * timeScale;
        }
        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameDelta = fixedOwed = 0f;
            time = fixedTime = unscaledTime = 0f;
            inFixedStep = false;
        }
    }

    public enum KeyCode
    {
        None, Escape, Return, Space, Tab, Backspace, PageUp, PageDown, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift, LeftControl, Mouse0, Mouse1
    }

    // The host sets buttons, keys, axes, mouse buttons and the mouse position; the Down and Up
    // queries are true in the one frame in which the state changed.
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), now = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void SetButton(string name, bool down) { Set("b:" + name, down); }
        public static void SetKey(KeyCode key, bool down) { Set("k:" + key, down); }
        public static void SetMouseButton(int button, bool down) { Set("m:" + button, down); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        static void Set(string id, bool down) { if (down) held.Add(id); else held.Remove(id); }

        internal static void BeginFrame()
        {
            before.Clear();
            before.UnionWith(now);
            now.Clear();
            now.UnionWith(held);
        }
        internal static void Reset()
        {
            held.Clear(); before.Clear(); now.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
        }
        static bool Down(string id) { return now.Contains(id) && !before.Contains(id); }
        static bool Up(string id) { return !now.Contains(id) && before.Contains(id); }

        public static bool GetButton(string name) { return now.Contains("b:" + name); }
        public static bool GetButtonDown(string name) { return Down("b:" + name); }
        public static bool GetButtonUp(string name) { return Up("b:" + name); }
        public static bool GetKey(KeyCode key) { return now.Contains("k:" + key); }
        public static bool GetKeyDown(KeyCode key) { return Down("k:" + key); }
        public static bool GetMouseButton(int button) { return now.Contains("m:" + button); }
        public static bool GetMouseButtonDown(int button) { return Down("m:" + button); }
        public static bool GetMouseButtonUp(int button) { return Up("m:" + button); }
        /// <summary>
        /// An unknown axis gives 0 here and GetButton gives false for an unknown button; Unity
        /// throws an ArgumentException for an axis or button that the input settings do not define.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static bool anyKeyDown
        {
            get { foreach (string id in now) if (!before.Contains(id)) return true; return false; }
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static bool lockCursor;
        internal static void Reset() { width = 1280; height = 720; fullScreen = false; lockCursor = false; }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isLoadingLevel { get; internal set; }
        public static bool QuitRequested { get; private set; }
        internal static int pendingLevel;
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.Levels.Count) { Debug.LogError("Level " + index + " is not in the build"); return; }
            pendingLevel = index;
            isLoadingLevel = true;
        }
        public static void LoadLevel(string name)
        {
            int index = Engine.Levels.FindIndex(l => l.Name == name);
            if (index < 0) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
            LoadLevel(index);
        }
        public static void Quit() { QuitRequested = true; }
        internal static void Reset() { loadedLevel = -1; loadedLevelName = ""; isLoadingLevel = false; QuitRequested = false; }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        /// <summary>
        /// Break does nothing here, unlike Unity, which pauses the editor; the DrawLine overloads
        /// draw nothing.
        /// </summary>
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        // What was played: each clip's name ("null" for none).
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public bool isPlaying;
        public bool ignoreListenerPause;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Played.Add(clip == null ? "null" : clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { PlayClipAtPoint(clip, position); }
        public void PlayOneShot(AudioClip c) { Played.Add(c == null ? "null" : c.name); }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Played.Add(clip == null ? "null" : clip.name); }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}

// The host side of the engine stand-in (what the Unity player does): run frames, feed input, reset;
// with Unity's UnityEngine.Time (engine API). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FixedStep = 0.02f;

        static TextWriter log;
        static string resourcesRoot;

        // Debug.Log target.
        public static TextWriter Log
        {
            get { return log ?? Console.Out; }
            set { log = value; }
        }

        // Folder that Resources.Load reads (default: "Resources" beside the program).
        public static string ResourcesRoot
        {
            get { return resourcesRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { resourcesRoot = value; }
        }

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // Destroys every object, clears timers, coroutines and input; time starts at 0 again.
        public static void Reset()
        {
            Engine.Reset();
            QuitRequested = false;
        }

        public static void Step() { Engine.Step(); }

        // Ends the input a host sent between frames (a click's OnClick): as at the end of the frame
        // in which the input was handled, the objects it destroyed go now, before the next frame
        // updates them.
        public static void EndInput() { Engine.EndInput(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FixedStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Engine.Step();
        }

        // Live scene objects (prefab placeholders from Resources.Load are not in the scene).
        public static IEnumerable<GameObject> SceneObjects { get { return Engine.SceneObjects; } }

        // Path lookup as GameObject.Find takes it, without creating placeholder children.
        public static GameObject FindExisting(string path) { return Engine.FindPath(path, false); }

        // Full path of an object from its root, "A/B/C".
        public static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
            return p;
        }

        // Down during the next frame only.
        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.mousePos = position;
            Input.mouseHeldNext = held;
        }

        // The touches seen from the next frame on (until set again).
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches ?? new Touch[0]; }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
        public static float unscaledTime { get { return Engine.unscaledTime; } }
        public static float fixedDeltaTime { get { return EngineHost.FixedStep; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
    }
}

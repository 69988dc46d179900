// A plain stand-in for the Unity engine: Animator, Input, Cursor, Screen, Application, Debug, Time,
// AudioClip, RangeAttribute, UI.Text, Audio.AudioMixer and SceneManagement, with only the members
// that src/ and its host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    /// <summary>
    /// Reads what the host set through PlayerLoop: an axis keeps its value until changed, a button
    /// is down for one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();

        public static float GetAxis(string axisName)
        {
            // An axis never set gives 0 and a set value applies at once; Unity throws for an axis
            // missing from its input settings and smooths keyboard axes toward their value.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown.Contains(button);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting and returns, so the program keeps running, where a built Unity
            // player would shut down.
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            quitting = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return (float)PlayerLoop.now; }
        }
    }

    public class AudioClip
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Takes any name and always reports true; Unity's mixer returns false for a parameter
            // it has not exposed.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    /// <summary>
    /// LoadScene takes effect at the end of the frame: PlayerLoop destroys every GameObject, makes
    /// the index active and raises sceneLoaded.
    /// </summary>
    public static class SceneManager
    {
        static Scene active;
        internal static int? pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void FinishLoad()
        {
            active = new Scene { buildIndex = pending.Value };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene();
            pending = null;
            sceneLoaded = null;
        }
    }
}

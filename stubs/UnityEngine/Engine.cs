// A stand-in for the Unity engine, not the engine: time, input, logs, attributes, events and scenes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This stub uses a fixed 0.02 s every frame, whereas Unity's deltaTime follows the real
        /// frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    // The host sets named values: axes from -1 to 1, buttons 1 or 0.
    public static class Input
    {
        internal static Dictionary<string, float> values = new Dictionary<string, float>();
        internal static HashSet<string> heldLastFrame = new HashSet<string>();

        public static float GetAxisRaw(string axisName) => values.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !heldLastFrame.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Unity ends the running player here. This stub only sets Host.quit, which Game's
            // loops read.
            Host.quit = true;
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : System.Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal static string pending;
        static Scene active;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The load happens at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene() => active;

        internal static void Load()
        {
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

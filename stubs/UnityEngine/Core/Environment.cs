// Stand-in for the Unity engine (UnityEngine.Time, Application, Screen, Camera, Gizmos, Debug): not Unity's code.
using System;
using EngineStandIn;

namespace UnityEngine
{
    public sealed class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)s_time;
        public static float unscaledTime => (float)s_unscaledTime;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public sealed class Application
    {
        /// <summary>
        /// Version and identifier are fixed strings here, while Unity takes both from the player
        /// settings.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.example.puzzle";
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// This only sets a flag for the host, while Unity ends the application.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>
        /// The URL is only recorded here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
        }
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 320f;
    }

    public sealed class Camera : Behaviour
    {
        private float m_aspect = -1f;

        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get => m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height;
            set => m_aspect = value;
        }

        // The first active camera tagged MainCamera that is enabled.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.Objects)
                {
                    Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Orthographic: the screen spans 2*orthographicSize in height and aspect times that in width.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographicSize;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// This draws nothing, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public sealed class Debug
    {
        /// <summary>
        /// This is always false here, while Unity gives true in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Break()
        {
        }

        public static void Log(object message) => Write("", message, false);
        public static void Log(object message, Object context) => Write("", message, false);
        public static void LogWarning(object message) => Write("Warning: ", message, false);
        public static void LogError(object message) => Write("Error: ", message, true);

        internal static void Exception(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException t && t.InnerException != null)
            {
                e = t.InnerException;
            }
            Write("Exception: ", e, true);
        }

        private static void Write(string prefix, object message, bool error)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(prefix + text);
            Host.Log.Add(text);
            if (error)
            {
                Host.Errors.Add(text);
            }
        }
    }
}

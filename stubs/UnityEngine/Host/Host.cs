// The stand-in host's part, NOT Unity's API: lets a program or a test play the engine stand-in (frames, input, screen, scenes).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EngineStandIn
{
    public static class Host
    {
        public static Action<string, LoadSceneMode> SceneLoading;

        public static List<string> LoadedScenes => World.LoadedScenes;
        public static List<string> Log { get; } = new List<string>();
        public static List<string> Errors { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }
        // The addresses Application.OpenURL was asked to open.
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static void Reset(string persistentDataPath = null)
        {
            World.Clear();
            SceneManager.Clear();
            Time.s_time = 0;
            Time.s_unscaledTime = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            SetScreen(1080, 1920);
            UnityEngine.Random.InitState(0);
            Application.targetFrameRate = -1;
            if (persistentDataPath == null)
            {
                UseFreshDataFolder();
            }
            else
            {
                Application.persistentDataPath = persistentDataPath;
            }
            PlayerPrefs.Load();
            Resources.Clear();
            Log.Clear();
            Errors.Clear();
            QuitRequested = false;
            OpenedUrls.Clear();
            SceneLoading = null;
            AdsHost.Reset();
            SocialHost.Reset();
        }

        private static string s_freshFolder;

        // The folder made by the previous reset goes, so runs leave no data behind.
        internal static void UseFreshDataFolder()
        {
            if (s_freshFolder != null && Directory.Exists(s_freshFolder))
            {
                Directory.Delete(s_freshFolder, true);
            }
            s_freshFolder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = s_freshFolder;
        }

        public static void Step(float deltaTime = 1f / 60)
        {
            World.Frame(deltaTime);
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                World.Frame(1f / 60);
            }
        }

        public static void RunSeconds(float seconds, float deltaTime = 1f / 60)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                World.Frame(deltaTime);
            }
        }

        // A prefab asset: never wakes and no search finds it; Instantiate makes live copies of it and its children.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { isAsset = true };
            World.Objects.Remove(go);
            return go;
        }

        public static void SetScreen(int width, int height, float dpi = 320)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        public static void PressKey(KeyCode key) => Input.s_nextKeys.Add(key);

        public static void PressButton(string name) => Input.s_nextButtons.Add(name);

        public static void SetAxis(string name, float value) => Input.s_axes[name] = value;

        public static void SendMouse(GameObject target, string message)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    Messages.Send(b, message, null, false);
                }
            }
        }

        public static void SendApplicationPause(bool paused) => World.Broadcast("OnApplicationPause", paused);

        public static void SendApplicationFocus(bool focused) => World.Broadcast("OnApplicationFocus", focused);
    }
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): not Unity's code.
using System;
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            internal string name;
            internal LoadSceneMode mode;
            internal AsyncOperation operation;
            internal int frame;
        }

        private static readonly List<PendingLoad> s_pending = new List<PendingLoad>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(World.ActiveScene ?? "");

        /// <summary>
        /// Any name is accepted in this stub, unlike Unity, which logs an error and loads nothing
        /// for a scene that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_pending.Add(new PendingLoad { name = sceneName, mode = mode, frame = Time.frameCount });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation();
            s_pending.Add(new PendingLoad { name = sceneName, mode = mode, operation = operation, frame = Time.frameCount });
            return operation;
        }

        /// <summary>
        /// This stub also unloads the last loaded scene, which leaves no active scene, while Unity
        /// refuses to unload the last loaded scene.
        /// </summary>
        public static bool UnloadScene(string sceneName)
        {
            if (!World.LoadedScenes.Remove(sceneName))
            {
                return false;
            }
            DestroyRoots(scene => scene == sceneName);
            if (World.ActiveScene == sceneName)
            {
                World.ActiveScene = World.LoadedScenes.Count > 0 ? World.LoadedScenes[0] : null;
            }
            return true;
        }

        internal static void ProcessPending()
        {
            while (s_pending.Count > 0)
            {
                PendingLoad p = s_pending[0];
                if (p.frame >= Time.frameCount || (p.operation != null && !p.operation.allowSceneActivation))
                {
                    if (p.operation != null)
                    {
                        p.operation.progress = 0.9f;
                    }
                    return;
                }
                s_pending.RemoveAt(0);
                Load(p.name, p.mode);
                if (p.operation != null)
                {
                    p.operation.progress = 1f;
                    p.operation.isDone = true;
                }
            }
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                DestroyRoots(scene => scene != World.DontDestroyScene);
                World.LoadedScenes.Clear();
            }
            World.LoadedScenes.Add(sceneName);
            if (mode == LoadSceneMode.Single || World.ActiveScene == null)
            {
                World.ActiveScene = sceneName;
            }
            World.LoadingScene = sceneName;
            try
            {
                Host.SceneLoading?.Invoke(sceneName, mode);
            }
            catch (Exception e)
            {
                Debug.Exception(e);
            }
            finally
            {
                World.LoadingScene = null;
            }
            if (sceneLoaded == null)
            {
                return;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    handler(new Scene(sceneName), mode);
                }
                catch (Exception e)
                {
                    Debug.Exception(e);
                }
            }
        }

        private static void DestroyRoots(Predicate<string> inScene)
        {
            foreach (GameObject go in World.Objects.ToArray())
            {
                if (go.transform.parentT == null && !go.destroyed && inScene(go.scene))
                {
                    World.DestroyNow(go);
                }
            }
        }

        internal static void Clear()
        {
            s_pending.Clear();
            sceneLoaded = null;
        }
    }
}

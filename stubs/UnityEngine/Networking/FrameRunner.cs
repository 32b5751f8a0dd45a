// Stand-in helper for the engine stand-in (NOT Unity's API): runs the stand-ins' deferred work on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EngineStandIn
{
    internal class FrameRunner : MonoBehaviour
    {
        private static FrameRunner instance;
        private readonly List<KeyValuePair<int, Func<bool>>> work = new List<KeyValuePair<int, Func<bool>>>();

        // Calls step once per frame, starting with the frame after this one, until it returns true.
        internal static void Poll(Func<bool> step)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("EngineStandIn.FrameRunner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FrameRunner>();
            }
            instance.work.Add(new KeyValuePair<int, Func<bool>>(Time.frameCount, step));
        }

        internal static void Later(Action action)
        {
            Poll(() =>
            {
                action();
                return true;
            });
        }

        private void Update()
        {
            foreach (KeyValuePair<int, Func<bool>> w in work.ToArray())
            {
                if (w.Key != Time.frameCount)
                {
                    bool finished = true;
                    try
                    {
                        finished = w.Value();
                    }
                    finally
                    {
                        if (finished)
                        {
                            work.Remove(w);
                        }
                    }
                }
            }
        }
    }
}

// Helper of the plugin stand-ins (not a vendor API): delivers a plugin's answer on a later frame, as the native side would.
using System;
using UnityEngine;

namespace EngineStandIn
{
    internal class PluginCallback : MonoBehaviour
    {
        private Action action;

        // The carrier object dies with the world, so a reset drops answers still pending.
        public static void Later(Action action)
        {
            GameObject go = new GameObject("PluginCallback");
            DontDestroyOnLoad(go);
            go.AddComponent<PluginCallback>().action = action;
        }

        private void Update()
        {
            Action a = action;
            action = null;
            if (a != null)
            {
                Destroy(gameObject);
                a();
            }
        }
    }
}

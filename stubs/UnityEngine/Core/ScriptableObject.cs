// Stand-in for the Unity engine (UnityEngine.ScriptableObject, Resources): not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Serial.New(typeof(T));
            so.Enable();
            return so;
        }

        internal void Enable()
        {
            Messages.Send(this, "Awake", null, false);
            Messages.Send(this, "OnEnable", null, false);
        }
    }

    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// Unity loads assets built from Resources folders in the project, but this stub parses a
        /// JSON file under the app's own Resources directory and caches the object it builds by
        /// path.
        /// </summary>
        internal static Object Load(string path, Type systemTypeInstance)
        {
            if (!s_loaded.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                {
                    return null;
                }
                var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
                {
                    asset = Serial.Read(doc.RootElement, systemTypeInstance, Path.GetFileName(path)) as Object;
                }
                s_loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        internal static void Clear() => s_loaded.Clear();
    }
}

// Stand-in for the Stan's Assets common singleton (SA.Common.Pattern.Singleton<T>): not its code.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        // The instance already in the world, else a new kept-alive GameObject carrying T.
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    T[] found = FindObjectsOfType<T>();
                    if (found.Length > 0)
                    {
                        instance = found[0];
                    }
                    else
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}

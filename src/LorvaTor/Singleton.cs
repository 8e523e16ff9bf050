using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// The one live instance of a component type, set when it wakes.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }
    }
}

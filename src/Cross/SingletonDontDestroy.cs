using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Keeps one instance of T, whose GameObject lives across scene loads; a later copy destroys
    /// its own GameObject.
    /// </summary>
    public class SingletonDontDestroy<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
    }
}

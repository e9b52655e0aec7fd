using UnityEngine;

namespace Core.Model
{
    /// <summary>
    /// Base for the scene managers. Instance is the scene's object of type T, looked up on first use
    /// and again once the cached one has been destroyed.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}

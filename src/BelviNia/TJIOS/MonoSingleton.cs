/*
 * Gives each component type one live instance. Awake registers the instance, or destroys an older
 * instance's object when a newer one wakes. Instance finds one in the scene or creates one on
 * demand, and keeps a created object across scene loads. OnDestroy clears the reference only when
 * the destroyed object is the registered one.
 */
using UnityEngine;
namespace BelviNia.TJIOS
{
    public class MonoSingleton<T> : MonoBehaviour where T : Component
    {
        protected void Awake()
        {
            // The newest object wins: the previous instance's game object is destroyed and this
            // component takes its place.
            if (instance != null && instance.gameObject != gameObject)
            {
                GameObject.Destroy(instance.gameObject);
                instance = GetComponent<T>();
            }
            else if (instance == null)
            {
                instance = GetComponent<T>();
            }
        }
        private static T instance = null;
        public static void DestroyInstance()
        {
            if (instance != null)
                GameObject.Destroy(instance.gameObject);
            instance = null;
        }
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    // The scene is searched before a new object named after the type is created.
                    instance = (T)GameObject.FindObjectOfType(typeof(T));
                    if (instance == null)
                    {
                        var obj = new GameObject(typeof(T).Name);
                        instance = obj.AddComponent<T>();
                        DontDestroyOnLoad(obj);
                    }
                }
                return instance;
            }
        }
        public void Setup()
        {
        }
        public static bool IsValidate
        {
            get
            {
                return instance != null;
            }
        }
        /// <summary>
        /// Destroying a duplicate leaves the registered instance untouched.
        /// </summary>
        protected void OnDestroy()
        {
            if (instance != null && instance.gameObject == gameObject)
            {
                instance = null;
            }
        }
    }
}

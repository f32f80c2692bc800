/*
 * Owns the one persistent GameObject named TJDK that carries every kit component. GO finds or
 * creates that object, the component helpers get, add or destroy components on it, and Init forces
 * its creation before the first scene loads.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    public static class TJDK
    {
        [RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            // Logging GO is what triggers the getter, so the object exists before any scene code
            // asks for it.
            Debug.Log(GO);
        }

        private static GameObject _GO;

        public static GameObject GO
        {
            get
            {
                if (_GO == null)
                {
                    GameObject go = null;
                    // FindObjectsOfTypeAll also returns inactive objects and loaded assets; the
                    // scene-name check keeps those that are not in a scene out. The first name
                    // containing TJDK wins and is renamed to TJDK.
                    foreach (var item in Resources.FindObjectsOfTypeAll<GameObject>())
                    {
                        if (item.name != null && item.name.Contains("TJDK"))
                        {
                            if (item.scene.name != null)
                            {
                                go = item;
                                break;
                            }
                        }
                    }

                    GameObject prefab = Resources.Load<GameObject>("TJDK");
                    if (go == null)
                    {
                        // When no scene object is found, the TJDK prefab from Resources is cloned,
                        // or an empty GameObject is made if there is no prefab.
                        if (prefab != null) go = GameObject.Instantiate(prefab);
                        else go = new GameObject();
                    }
                    
                    _GO = go;
                    _GO.name = "TJDK";
                    if (Application.isPlaying)
                        GameObject.DontDestroyOnLoad(_GO);
                }

                return _GO;
            }
        }

        public static T GetComponent<T>() where T : KitBehaviour
        {
            return GetComponent(typeof(T)) as T;
        }

        public static object GetComponent(System.Type type)
        {
            object o = GO.GetComponent(type);

            if (o == null)
            {
                o = GO.AddComponent(type);
            }

            return o;
        }

        public static void RemoveComponent<T>() where T : KitBehaviour
        {
            RemoveComponent(typeof(T));
        }

        public static void RemoveComponent(System.Type type)
        {
            var o = GO.GetComponent(type);
            if (o != null) GameObject.DestroyImmediate(o);
        }

        public static T[] GetComponentsWithInit<T>() where T : KitBehaviour
        {
            // Only components already on GO are returned and initialised; none are added.
            T[] ts = GO.GetComponents<T>();
            foreach (T item in ts)
            {
                item.DoInit();
            }

            return ts;
        }
    }
}

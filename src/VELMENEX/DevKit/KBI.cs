/*
 * Gives each subclass T a singleton on the shared TJDK object. The instance getter fetches or adds
 * the component once and, in play mode, runs its one-time init; available only checks whether the
 * component is present and adds nothing.
 */
using UnityEngine;

namespace VELMENEX.DevKit
{
    public class KBI<T> : KitBehaviour where T : KBI<T>
    {
        private static T _instance;
        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = TJDK.GetComponent<T>();
                    if (Application.isPlaying) _instance.DoInit();
                }
                return _instance;
            }
        }

        public static bool available
        {
            get
            {
                return TJDK.GO.GetComponent<T>() != null;
            }
        }
    }
}

/*
 * Keeps its game object alive across scene loads and passes the app's pause, resume and quit
 * events to the Analytics session calls.
 */
using UnityEngine;
namespace BelviNia.Analyze.Umeng
{
    public class UmengManager : MonoBehaviour
    {

        void Awake()
        {

            DontDestroyOnLoad(transform.gameObject);
        }
        void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                Analytics.onPause();
            }
            else
            {
                Analytics.onResume();
            }
        }

        void OnApplicationQuit()
        {
            Analytics.onKillProcess();
        }

    }
}

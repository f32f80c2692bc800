/*
 * Forwards Unity pause, resume and quit lifecycle callbacks to Umeng analytics from an object that
 * survives scene loads.
 */
using UnityEngine;

/// <summary>
/// 在需要上传的场景手动添加UmengManager预设，不再自动添加
/// 原因：功能开关关闭时，友盟仍会自动上传
/// </summary>
public class UmengManager : MonoBehaviour {

    void Awake () {
        // Without this, a scene change would destroy the object and stop the pause and quit
        // forwarding.
        DontDestroyOnLoad(transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }
    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}

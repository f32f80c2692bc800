/*
 * Debug screen that drives the shared TJSDKBase singleton through Unity's immediate-mode GUI.
 * OnGUI draws a group of rows for each feature the SDK reports as present (hasAds, hasPay,
 * hasShare, hasAnalyze), plus a quit row that is always drawn. Each button forwards straight to
 * the matching singleton call and logs the bool that its callback receives. Update maps the Escape
 * key to the same QuitGame call as that row. GetSDKDataValue reads a static field of SDKData by
 * name through reflection.
 */
using UnityEngine;
using System.Collections.Generic;
using BelviNia;

public class Demo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On Android, Unity reports the hardware back button as KeyCode.Escape, so pressing back
        // also quits through the SDK.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJSDKBase.Instance.QuitGame();
        }
    }

    /// <summary>
    /// Unity may call OnGUI several times a frame, but GUILayout.Button returns true only in the
    /// event pass that handles the click, so each action fires once per press.
    /// </summary>
    void OnGUI()
    {
        if (TJSDKBase.Instance.hasAds)
        {
            GUILayout.BeginHorizontal();
            // Each row holds either two buttons of Screen.width / 2 or one button of Screen.width.
            // With integer division, a 1081-pixel-wide screen gives 540-pixel halves, while the
            // height uses a float, so 1920 / 10f gives 192.
            if (GUILayout.Button("展示横幅", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.ShowBanner((bool success) => {
                    Debug.Log(success ? "横幅已展示" : "横幅展示失败");
                });
            }
            if (GUILayout.Button("关闭横幅", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.CloseBanner();
            }
            // Every BeginHorizontal must be matched by an EndHorizontal in the same OnGUI pass, on
            // every branch, or the layout groups go out of balance.
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("展示插屏", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.ShowInsert((bool success) => {
                    Debug.Log(success ? "插屏已展示" : "插屏展示失败");
                });
            }
            if (GUILayout.Button("检测插屏状态", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                bool readyStatus = TJSDKBase.Instance.IsInsertReady();
                Debug.Log("插屏状态:" + readyStatus);
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("展示激励广告", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.ShowIncent((bool success) => {
                    Debug.Log(success ? "激励广告已展示" : "激励广告展示失败");
                });
            }
            GUILayout.EndHorizontal();
        }

        if (TJSDKBase.Instance.hasPay)
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("支付", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
            {

            }
            GUILayout.EndHorizontal();
        }

        if (TJSDKBase.Instance.hasShare)
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("分享", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                // The third argument is passed as null and the file path comes from the
                // singleton's sharePath; the next button calls the overload that takes a leading
                // Platform to target one channel.
                TJSDKBase.Instance.Share("分享标题", "分享内容", null, TJSDKBase.Instance.sharePath, (bool success) => {
                    Debug.Log(success ? "分享成功" : "分享失败");
                });
            }
            if (GUILayout.Button("分享(微信)", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.Share(Platform.WEIXIN, "分享标题", "分享内容", null, TJSDKBase.Instance.sharePath, (bool success) => {
                    Debug.Log(success ? "分享成功" : "分享失败");
                });
            }
            GUILayout.EndHorizontal();
        }

        if (TJSDKBase.Instance.hasAnalyze)
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("事件1", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                TJSDKBase.Instance.AnalyzeEvent("自定义事件1");
            }
            if (GUILayout.Button("事件2 (含字典参数)", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
            {
                // Event parameters are all strings, so numeric amounts such as 500 coins are sent
                // as text.
                Dictionary<string, string> eventData = new Dictionary<string, string>();
                eventData.Add("addCoin", "500");
                eventData.Add("addDiamond", "20");
                TJSDKBase.Instance.AnalyzeEvent("自定义事件2", eventData);
            }
            GUILayout.EndHorizontal();
        }

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("退出游戏", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
        {
            TJSDKBase.Instance.QuitGame();
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Returns null when SDKData has no public field with that name; GetValue is given a null
    /// target, so the field must be static.
    /// </summary>
    private string GetSDKDataValue(string valueName)
    {
        string value = null;
        if (typeof(BelviNia.Data.SDKData).GetField(valueName) != null)
        {
            value = typeof(BelviNia.Data.SDKData).GetField(valueName).GetValue(null).ToString();
        }
        return value;
    }

}

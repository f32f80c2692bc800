/*
 * Reports rewarded-video results from the current Android activity. Init takes
 * UnityPlayer.currentActivity as the Java object, ShowIncent stores the callback and calls
 * "showIncent" on it, and OnADCallBack answers only "Incent" messages: true on close, and a
 * splash-then-interstitial fallback on no fill.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class MzwAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // The key arguments are ignored; the using block disposes only the UnityPlayer class
            // wrapper, while the activity object it returned stays in jo.
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) { jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); }
        }
        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励视频");
            incentCallBack = ac;
            jo.Call("showIncent");
        }

        public override bool IsIncentReady()
        {
            // Readiness is fixed at true, so the log line always takes the loaded branch.
            bool isReady = true;
            TJLog(isReady ? "激励视频已加载" : "激励视频没加载好");
            return isReady;
        }
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] ss = str.Split('|');
            // Any kind other than "Incent", and any reply without a '|', is ignored after the log
            // line above.
            if (ss[0] == "Incent")
            {
                switch (ss[1])
                {
                    case "onADClosed":
                        TJLog("完成激励视频广告");
                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                    case "onNoAD":
                        TJLog("未完成激励视频广告");
                        if (incentCallBack != null)
                        {
                            var s = incentCallBack;
                            if (TJSDKBase.Instance.IsSplashReady())
                                TJSDKBase.Instance.ShowSplash(s);
                            else
                            if (TJSDKBase.Instance.IsInsertReady())
                                TJSDKBase.Instance.ShowInsert(s);
                            else
                                incentCallBack(false);
                        }
                        // Cleared outside the null check, so it is reset even when no callback was
                        // pending.
                        incentCallBack = null;
                        break;
                    default:
                        TJLog("其它激励视频回调：" + ss[1]);
                        break;
                }
            }
        }
    }
}

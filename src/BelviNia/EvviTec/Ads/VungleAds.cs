/*
 * Wraps a Java rewarded-video object for Unity. Init creates the object and passes it two keys,
 * LoadIncent and ShowIncent forward to it, and IsIncentReady asks it directly. ShowIncent stores
 * the caller's callback, and OnADCallBack later answers it from the "Incent" events the Java side
 * reports. It then clears the callback, so a repeated event cannot fire it again.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class VungleAds : AdsBase
    {

        /// <summary>
        /// A new Java object is created on every call, replacing any earlier one. The init call is
        /// only sent when at least two non-null keys are given; otherwise the object exists but is
        /// never initialized.
        /// </summary>
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.vungle.Main");

            if (key.Length > 1 && key[0] != null && key[1] != null)
            {
                jo.Call("init", key[0], key[1]);
            }
        }

        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励视频");
            incentCallBack = ac;
            jo.Call("show");
        }

        public override bool IsIncentReady()
        {
            bool ready = jo.Call<bool>("isReady");

            TJLog(ready ? "激励视频已加载" : "激励视频没加载好");
            return ready;
        }

        public override void LoadIncent()
        {
            TJLog("加载激励视频");

            jo.Call("load");
        }

        /// <summary>
        /// The string is split on '|' into a type and an event name. For example,
        /// "Incent|onADComplete" gives type "Incent" and event "onADComplete". Any other type is
        /// logged and ignored.
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] args = str.Split('|');
            string type = args[0];

            if (type == "Incent")
            {
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("收到激励视频广告");
                        break;
                    case "onNoAD":
                        TJLog("无激励视频广告");

                        if (incentCallBack != null)
                        {
                            incentCallBack(false);
                            incentCallBack = null;
                        }
                        break;
                    case "onADOpened":
                        TJLog("打开激励视频广告");
                        break;
                    case "onADClicked":
                        TJLog("点击激励视频广告");
                        break;
                    case "onADComplete":
                        TJLog("完成激励视频广告");

                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                    case "onADIncomplete":
                        TJLog("未完成激励视频广告");

                        if (incentCallBack != null)
                        {
                            incentCallBack(false);
                            incentCallBack = null;
                        }
                        break;
                    default:
                        TJLog("其它激励视频回调：" + args[1]);
                        break;
                }
            }
        }

    }
}

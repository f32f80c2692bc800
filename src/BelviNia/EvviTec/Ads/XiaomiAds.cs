/*
 * Drives a Java ad object with banner, interstitial ("insert") and splash formats. Init registers
 * the Unity receiver names and initializes only the formats whose keys are given. Each Show method
 * stores the caller's callback before asking Java to show. OnADCallBack parses
 * "Type|Event[|detail]" messages from Java, answers the stored callback once and then clears it.
 * The rewarded slot is served by the splash format, and a splash with no ad falls back to an
 * SDK-wide interstitial.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class XiaomiAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.mi.ads.Main");
                // Names the Unity object and method that the Java side reports ad events to; these
                // events arrive in OnADCallBack.
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }

            // Keys are positional: [0] goes to init and is required, [1] sets up the banner, [2]
            // the interstitial and [3] the splash. Without key[0], the method logs an error and
            // returns before any format is set up.
            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
            else
            {
                TJLogError("初始化错误");
                return;
            }

            if (key.Length > 1 && key[1] != null)
            {
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            }

            if (key.Length > 2 && key[2] != null)
            {
                jo.Call("initInsert", key[2]);
            }

            if (key.Length > 3 && key[3] != null)
            {
                // hasSplash is the only readiness flag for the rewarded slot, so IsIncentReady is
                // true only when a fourth key was given.
                jo.Call("initSplash", key[3]);
                hasSplash = true;
            }
        }

        //横幅
        public override void ShowBanner(System.Action<bool> ac)
        {
            TJLog("展示Banner广告");
            bannerCallBack = ac;
            jo.Call("showBanner");
        }

        public override void CloseBanner()
        {
            TJLog("关闭Banner广告");
            jo.Call("closeBanner");
        }
        //插屏
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }
        //激励插屏
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励插屏广告");
            incentCallBack = ac;
            // The rewarded request is shown with the splash format, so its outcome comes back as
            // "Splash" events.
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner readiness is fixed at true rather than queried from Java.
            bool result = true;

            TJLog(result ? "Banner加载好啦" : "Banner没加载好");
            return result;
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");

            if (jo.Call<bool>("isInsertReady"))
            {
                TJLog("插屏加载好啦");
                return true;
            }
            else
            {
                TJLog("插屏没加载好");
                return false;
            }
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励开屏状态");
            bool ready = hasSplash;

            TJLog(ready ? "激励开屏已加载" : "激励开屏没加载好");
            return ready;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] args = str.Split('|');
            string type = args[0];

            // The banner answers true on exposure and false on no ad; a received ad only logs.
            if (type == "Banner")
            {
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("接收到Banner广告");
                        break;
                    case "onNoAD":
                        TJLog("无Banner广告");

                        if (bannerCallBack != null)
                        {
                            bannerCallBack(false);
                            bannerCallBack = null;
                        }
                        break;
                    case "onADExposure":
                        TJLog("曝光Banner广告");

                        if (bannerCallBack != null)
                        {
                            bannerCallBack(true);
                            bannerCallBack = null;
                        }
                        break;
                }
            }

            else if (type == "Insert")
            {
                // The interstitial reports success only when it closes, not at exposure. onNoAD
                // reads a third field for its log, as in "Insert|onNoAD|reason".
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("已收到插屏广告");
                        break;
                    case "onNoAD":
                        TJLog("无插屏广告:" + args[2]);

                        if (insertCallBack != null)
                        {
                            insertCallBack(false);
                            insertCallBack = null;
                        }
                        break;
                    case "onADExposure":
                        TJLog("曝光插屏广告");
                        break;
                    case "onADClosed":
                        TJLog("关闭插屏广告");

                        if (insertCallBack != null)
                        {
                            insertCallBack(true);
                            insertCallBack = null;
                        }
                        break;
                }
            }
            else if (type == "Splash")
            {
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("已收到激励开屏广告");
                        break;
                    case "onNoAD":
                        TJLog("无激励开屏广告:" + args[2]);

                        if (incentCallBack != null)
                        {
                            // The callback is kept in cb because the field is cleared below. If an
                            // interstitial is ready, the caller's callback is handed to
                            // TJSDKBase's ShowInsert, and that ad's outcome answers it instead of
                            // false.
                            var cb = incentCallBack;

                            if (TJSDKBase.Instance.IsInsertReady())
                            {
                                TJSDKBase.Instance.ShowInsert(cb, null);
                            }
                            else
                            {
                                incentCallBack(false);
                            }

                            incentCallBack = null;
                        }
                        break;
                    case "onADExposure":
                        TJLog("曝光激励开屏广告");

                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                }
            }
        }

    }
}

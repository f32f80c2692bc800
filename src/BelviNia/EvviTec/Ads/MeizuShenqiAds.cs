/*
 * Wraps an Android ad library behind AdsBase using one AndroidJavaObject. Init creates that object
 * once and sets up the banner, interstitial and video slots by position. Each Show method stores
 * the caller's Action<bool> in the matching base field before asking Java to display, and
 * OnADCallBack parses the "Kind|event" replies to call that callback once and clear it. Rewarded
 * requests go to the Java video calls, and a video with no fill is handed first to a splash, then
 * to an interstitial, through TJSDKBase.Instance. A banner succeeds on exposure and an
 * interstitial on close, and both fail on "onNoAD".
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class MeizuShenqiAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // Only the first Init creates the Java object and registers the "TJSDK"/"OnADReciever"
            // names; later calls reuse it and only repeat the slot init calls.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.meizu.ads.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }
            // Keys are positional (0 banner, 1 interstitial, 2 video); a missing or null entry
            // leaves that slot uninitialised.
            if (key.Length > 0 && key[0] != null)
                jo.Call("initBanner", key[0],(int)bannerPos,(int)bannerWidth);
            if (key.Length>1 && key[1] != null)
                jo.Call("initInsert", key[1]);
            // Index 2 is the video slot, matching the isVideoReady and showVideo calls used by
            // IsIncentReady and ShowIncent below.
            if (key.Length > 2 && key[2] != null)
                jo.Call("initVideo", key[2]);
        }
        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            bannerCallBack = ac;
            jo.Call("showBanner");
        }
        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
            jo.Call("closeBanner");
        }

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励插屏广告");
            // Replaces any pending incentive callback without calling it; the outcome arrives
            // later as an "Incent" message.
            incentCallBack = ac;
            jo.Call("showVideo");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner readiness is a constant true; no Java query is made.
            return true;
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            bool isReady = jo.Call<bool>("isInsertReady");
            TJLog(isReady ? "插屏已加载" : "插屏没加载好");
            return isReady;
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励视频状态");
            // Unlike banner readiness, video readiness is asked of the Java side on each call and
            // not cached.
            bool isReady = jo.Call<bool>("isVideoReady");
            TJLog(isReady ? "激励视频已加载" : "激励视频没加载好");
            return isReady;
        }

        public override void RemoveAd()
        {
            TJLog("移除广告");
            jo.Call("removeAd");
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Every handled kind reads ss[1], so replies must contain at least one '|'. Kinds
            // other than Banner, Insert and Incent get only the log line above.
            string[] ss = str.Split('|');
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("收到Banner广告");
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
                                // Banner success is reported on exposure, and the field is then
                                // cleared so later exposures call nothing.
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                        case "onADClicked":
                            TJLog("点击Banner广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭Banner广告");
                            break;
                        default:
                            TJLog("其它Banner回调：" + ss[1]);
                            break;
                    }
                    break;
                case "Insert":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告");
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog("打开插屏广告");
                            break;
                        case "onADExposure":
                            TJLog("曝光插屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击插屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭插屏广告");
                            if (insertCallBack != null)
                            {
                                // Interstitial success is reported only on close; exposure and
                                // click are only logged.
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它插屏回调：" + ss[1]);
                            break;
                    }
                    break;
                case "Incent":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励视频广告");
                            break;
                        case "onNoAD":
                            TJLog("无激励视频广告");
                            if (incentCallBack != null)
                            {
                                // A splash is tried first if TJSDKBase.Instance reports one ready,
                                // then a ready interstitial, and each receives the caller's
                                // callback so the caller gets the outcome of whatever ad is shown.
                                // With neither ready, false is reported directly.
                                var s = incentCallBack;
                                if (TJSDKBase.Instance.IsSplashReady())
                                    TJSDKBase.Instance.ShowSplash(s);
                                else
                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s);
                                else
                                    incentCallBack(false);
                                // Cleared in every branch, so a later "Incent" event cannot call
                                // the callback that was just handed on.
                                incentCallBack=null;
                            }
                            break;
                        case "onADOpened":
                            TJLog("打开激励视频广告");
                            break;
                        case "onADExposure":
                            TJLog("曝光激励视频广告");
                            break;
                        case "onADClicked":
                            TJLog("点击激励视频广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭激励视频广告");
                            // Closing the video reports nothing; the callback is called with true
                            // only on "onADComplete" below.
                            break;
                        case "onADComplete":
                            TJLog("完成激励视频广告");
                            if (incentCallBack != null)
                            {
                                // For example, "Incent|onADComplete" calls the stored callback
                                // with true and clears it, so a following "Incent|onADClosed" only
                                // logs.
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它激励插屏回调：" + ss[1]);
                            break;
                    }
                    break;
            }
        }
    }
}

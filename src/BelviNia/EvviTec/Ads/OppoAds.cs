/*
 * Bridges AdsBase to an Android ad library through an AndroidJavaObject set up from five
 * positional keys: app key, banner, interstitial, rewarded video and splash. Each Show method
 * keeps the caller's Action<bool> in its own base field (splash uses splashCallBack, separate from
 * incentCallBack), and OnADCallBack resolves it from "Kind|event" replies. Splash readiness adds a
 * cooldown timed from the last splash exposure. A rewarded video reports whether "onADComplete"
 * arrived before "onADClosed". Missing fills fall back: a video to a splash or interstitial, a
 * splash to an interstitial.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class OppoAds : AdsBase
    {
        /// <summary>
        /// Time.time of the most recent splash exposure; because it starts at 0, the cooldown also
        /// runs from game start.
        /// </summary>
        private float showTimeStamp = 0;
        /// <summary>
        /// Cooldown in seconds between splash exposures.
        /// </summary>
        private float cdTime = 10;
        /// <summary>
        /// Set by "Incent|onADComplete" and read by the next "Incent|onADClosed", which reports it
        /// and resets it.
        /// </summary>
        private bool isSuccess;
        /// <summary>
        /// True once more than cdTime seconds have passed since the last exposure. With an exposure
        /// at Time.time 30, it is false at 38 (8 &gt; 10 fails) and true at 40.5 (10.5 &gt; 10); it
        /// is also false for the first 10 seconds of play.
        /// </summary>
        private bool isSplashCD { get { return Time.time - showTimeStamp > cdTime; } }
        public override void Init(params string[] key)
        {
            // A new Java object replaces any earlier one on each call, even if the key check below
            // fails.
            jo = new AndroidJavaObject("com.oppo.ads.Main");
            // Without a key at index 0, Init logs an error and returns before any slot is
            // initialised.
            if (key.Length > 0 && key[0] != null)
                jo.Call("init", key[0]);
            else
            {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null)
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            if (key.Length > 2 && key[2] != null)
                jo.Call("initInsert", key[2]);
            if (key.Length > 3 && key[3] != null)
                jo.Call("initIncent", key[3]);
            if (key.Length > 4 && key[4] != null)
            {
                jo.Call("initSplash", key[4]);
                // hasSplash only records that a splash key was supplied; IsSplashReady combines it
                // with the cooldown.
                hasSplash = true;
            }

        }
        public override void ShowBanner(Action<bool> ac)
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

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励视频广告");
            incentCallBack = ac;
            jo.Call("showIncent");
        }
        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            // Splash uses its own splashCallBack, so a splash request does not overwrite a pending
            // incentive callback.
            splashCallBack = ac;
            jo.Call("showSplash");
        }
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            if (jo.Call<bool>("isBannerReady"))
            {
                TJLog("Banner加载好啦");
                return true;
            }
            else
            {
                TJLog("Banner没加载好");
                return false;
            }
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
            TJLog("检测激励状态");
            // Incentive readiness is asked of Java on each call; splash readiness below never
            // queries Java.
            bool isready = jo.Call<bool>("isIncentReady");
            TJLog(isready ? "激励已加载" : "激励没加载好");
            return isready;
        }
        public override bool IsSplashReady()
        {
            TJLog("检测激励状态");
            // For example, with a splash key and the last exposure 12 seconds ago this is true;
            // with no splash key it is false whatever the time.
            bool isready = hasSplash && isSplashCD;
            TJLog(isready ? "激励已加载" : "激励没加载好");
            return isready;
        }
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Handled kinds read ss[1], so replies need at least one '|', and Insert "onNoAD" also
            // reads ss[2]. Only the Incent switch has a default, so unknown Banner, Insert or
            // Splash events are dropped silently.
            string[] ss = str.Split('|');
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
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
                    break;
                case "Insert":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("已收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告:" + ss[2]);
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
                    break;
                case "Splash":
                    switch (ss[1])
                    {
                        case "onADExposure":
                            TJLog("曝光开屏广告");
                            // Exposure, not close, starts the cooldown checked by isSplashCD.
                            showTimeStamp = Time.time;
                            break;
                        case "onADClicked":
                            TJLog("点击开屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭开屏广告");
                            if (splashCallBack != null)
                            {
                                splashCallBack(true);
                                splashCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            if (splashCallBack != null)
                            {
                                Action<bool> s = splashCallBack;
                                // The fallback uses the two-argument ShowInsert with null as its
                                // second argument and hands on the caller's callback; with no
                                // interstitial ready, the caller gets false.
                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s, null);
                                else
                                    splashCallBack(false);
                                splashCallBack = null;
                            }
                            break;
                    }
                    break;
                case "Incent":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励视频");
                            break;
                        case "onNoAD":
                            TJLog("无激励视频");
                            if (incentCallBack != null)
                            {
                                Action<bool> s = incentCallBack;
                                // Fallback order: a splash if TJSDKBase.Instance reports one
                                // ready, otherwise a ready interstitial, otherwise false. The
                                // caller's callback goes to whichever ad is shown.
                                if (TJSDKBase.Instance.IsSplashReady())
                                    TJSDKBase.Instance.ShowSplash(s);
                                else
                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s);
                                else
                                    incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                        case "onADComplete":
                            TJLog("激励视频完成");
                            // Completion is only noted here; the caller hears the result when the
                            // video closes.
                            isSuccess = true;
                            break;
                        case "onADClicked":
                            TJLog("点击激励视频");
                            break;
                        case "onADClosed":
                            TJLog("关闭激励视频");
                            if (incentCallBack != null)
                            {
                                // For example, "Incent|onADComplete" then "Incent|onADClosed"
                                // reports true, while closing without a prior complete reports
                                // false.
                                incentCallBack(isSuccess);
                                incentCallBack = null;
                            }
                            // Reset even when no callback is pending, so one video's completion
                            // never carries over to the next.
                            isSuccess = false;
                            break;
                        default:
                            TJLog("其它激励视频回调：" + ss[1]);
                            break;
                    }
                    break;
            }
        }
    }
}

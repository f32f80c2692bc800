/*
 * Drives a Java ad object through instance calls, initializing each ad slot from an optional
 * positional key, and turns event strings into one-shot Action<bool> results. Show methods store
 * the caller's action and call the native show. OnADCallBack picks a deciding event for each type,
 * calls the action, then clears it. When a splash or rewarded ad has nothing to show, the pending
 * action is handed to another ad type through TJSDKBase.Instance, so the caller gets one result
 * from whichever ad finally runs. Splash readiness also waits out a cooldown measured from the
 * last splash exposure.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class ToutiaoAds : AdsBase
    {
        
        /// <summary>
        /// Set by Incent onADComplete and read then reset on onADClosed, so a rewarded close
        /// reports true only if completion came first during that show.
        /// </summary>
        bool isSuccess;

        /// <summary>
        /// Cooldown length in seconds, compared against Time.time minus showTimeStamp.
        /// </summary>
        float cdTime = 10f;

        private float showTimeStamp;

        private bool isSplashCD => (Time.time - showTimeStamp > cdTime);


        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.toutiao.ads.Main");
            // Key layout: [0] goes to init and is required, and Init stops without it; [1] is the
            // banner, [2] the interstitial, [3] rewarded and [4] the splash. A null or absent
            // entry skips that slot.
            if (key.Length >= 1 && key[0] != null)
            {
                jo.Call("init", key[0]);

            }
            else
            {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length >= 2 && key[1] != null)
            {
                // The enums are cast to int for the Java call, so their underlying numeric values
                // are what the native side receives.
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            }

            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initInsert", key[2]);
            }
            if (key.Length >= 4 && key[3] != null)
            {
                jo.Call("initIncent", key[3]);
            }

            if (key.Length >= 5 && key[4] != null)
            {
                jo.Call("initSplash", key[4]);
                // hasSplash is set only here, so IsSplashReady stays false unless a fifth key was
                // given.
                hasSplash = true;
            }
        }


        /// <summary>
        /// No init flag is checked here or in the other Show methods; the action is stored and the
        /// native show is called regardless.
        /// </summary>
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
            splashCallBack = ac;
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            if(jo.Call<bool>("isBannerReady"))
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
            bool ready = jo.Call<bool>("isIncentReady");
            TJLog(ready? "激励已加载" : "激励没加载好");
            return ready;
        }

        /// <summary>
        /// Ready needs a configured splash slot and more than cdTime seconds since the last splash
        /// exposure. For example, an exposure at Time.time 30 gives false until Time.time passes
        /// 40. showTimeStamp starts at 0, so the first check also needs Time.time above 10.
        /// </summary>
        public override bool IsSplashReady()
        {
            TJLog("检测激励状态");
            bool ready = hasSplash == true && isSplashCD == true;
            TJLog(ready ? "激励已加载" : "激励没加载好");
            return ready;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // str is TYPE|STATE; arr[2] is read only for Insert onNoAD. Unlisted types and states
            // fall through without touching any action.
            string[] arr = str.Split('|');
            switch (arr[0])
            {
                case "Banner":
                    switch (arr[1])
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
                    switch (arr[1])
                    {
                        case "onADReceive":
                            TJLog("已收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告:" + arr[2]);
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
                    switch (arr[1])
                    {
                        case "onADExposure":
                            TJLog("曝光开屏广告");
                            // Starts the cooldown that IsSplashReady checks. The splash action
                            // itself is resolved on close or onNoAD.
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
                            // With no splash ad, the pending action is passed to ShowInsert when
                            // an interstitial is ready, so the caller gets the interstitial's
                            // result; otherwise it gets false.
                            if (splashCallBack != null)
                            {
                                Action<bool> sac = splashCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(sac);
                                }
                                else
                                {
                                    splashCallBack(false);
                                }
                                // Cleared after the hand-off, so no later splash event can fire
                                // this action a second time.
                                splashCallBack = null;
                            }
                            break;
                    }
                    break;
                case "Incent":
                    switch (arr[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励视频");
                            break;
                        case "onNoAD":
                            TJLog("无激励视频");
                            if (incentCallBack != null)
                            {
                                // The fallback order is splash, then interstitial; if neither is
                                // ready, the action gets false. Either way the incent field is
                                // cleared afterwards.
                                Action<bool> iac = incentCallBack;
                                if (TJSDKBase.Instance.IsSplashReady())
                                {
                                    TJSDKBase.Instance.ShowSplash(iac);
                                }
                                else if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(iac);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                incentCallBack = null;
                            }
                            break;
                        // This only records completion; the result is delivered on close.
                        case "onADComplete":
                            TJLog("激励视频完成");
                            isSuccess = true;
                            break;
                        case "onADClicked":
                            TJLog("点击激励视频");
                            break;
                        case "onADClosed":
                            TJLog("关闭激励视频");
                            if (incentCallBack != null)
                            {
                                // For example, onADComplete followed by onADClosed gives true,
                                // while a close without completion gives false. isSuccess is reset
                                // either way for the next show.
                                incentCallBack(isSuccess);
                                incentCallBack = null;
                            }
                            isSuccess = false;
                            break;
                        default:
                            TJLog("其它激励视频回调：" + arr[1]);
                            break;
                    }
                    break;
            }
        }

    }
}

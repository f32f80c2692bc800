/*
 * Connects AdsBase to an Android ad library through an AndroidJavaObject created fresh on each
 * Init, which needs an app key at index 0 before any slot is set up. Banner, interstitial and
 * splash slots follow at indexes 1 to 3, and rewarded requests are served by the splash slot, so
 * they share incentCallBack with the "Splash" replies. Show methods store the caller's callback
 * and ask Java to display. OnADCallBack parses "Kind|event" strings, calls the stored callback
 * once and clears it, and hands a splash with no fill to an interstitial.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class NubiaAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // A new Java object replaces any earlier one on every call, even when the key check
            // below fails.
            jo = new AndroidJavaObject("com.nubia.ads.Main");
            // Index 0 must hold the key passed to "init"; without it Init logs an error and
            // returns, so the slot keys after it are ignored.
            if (key.Length > 0 && key[0] != null)
                jo.Call("init", key[0]);
            else
            {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null)
                jo.Call("initBanner", key[1],(int)bannerPos,(int)bannerWidth);
            if (key.Length > 2 && key[2] != null)
                jo.Call("initInsert", key[2]);
            if (key.Length > 3 && key[3] != null)
            {
                jo.Call("initSplash", key[3]);
                // hasSplash records only that a splash key was supplied; IsIncentReady returns it
                // as the incentive readiness.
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
            TJLog("展示激励开屏广告");
            incentCallBack = ac;
            // The incentive request is shown through the splash slot, so its result arrives as
            // "Splash" messages.
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner and interstitial readiness are both asked of the Java side on each call and
            // not cached.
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
            TJLog("检测激励开屏状态");
            // No Java query is made: this is true once a splash key was given to Init, whether or
            // not an ad has loaded.
            bool isReady = hasSplash;
            TJLog(isReady ? "激励开屏已加载" : "激励开屏没加载好");
            return isReady;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Handled kinds read ss[1], so a reply needs at least one '|', and the Insert "onNoAD"
            // branch also reads ss[2]. Events without a case are dropped silently, since none of
            // the inner switches has a default.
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
                                // Banner success is reported on exposure; clearing the field stops
                                // later exposures from calling again.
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
                                // Interstitial success comes only on close, so the caller resumes
                                // after the ad is gone.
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
                            break;
                        case "onADClicked":
                            TJLog("点击开屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭开屏广告");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            if (incentCallBack != null)
                            {
                                // A splash with no fill hands the caller's callback to an
                                // interstitial if TJSDKBase.Instance reports one ready, and
                                // otherwise reports false. The field is cleared either way, so a
                                // later "Splash" event finds nothing to call.
                                Action<bool> s = incentCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s);
                                else
                                    incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                    }
                    break;
            }
        }
    }
}

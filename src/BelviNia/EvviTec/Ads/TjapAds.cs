/*
 * Drives a Java ad manager through static calls and turns its pipe-separated event strings into
 * one-shot Action<bool> results. Init creates the Java object and, when given a first key, starts
 * it and registers a fixed event target. InitSuccess and InitFail only set hasInit, which every
 * show, the banner close and all four readiness checks require. Each Show method stores the
 * caller's action in the field for its ad type, then calls the native show. OnADCallBack invokes
 * that action with true or false on the deciding event and clears it, so it fires at most once.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class TjapAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // The Java object is created even when no key is given, so later static calls still
            // have a target; the else branch only logs.
            jo = new AndroidJavaObject("com.tjap.Manager");
            if (key.Length >= 1 && key[0] != null)
            {
                jo.CallStatic("start", key[0]);
                // Registers the fixed object name "TJSDK" and method name "OnADCallBack" as the
                // destination for native events, independent of any object in this class.
                jo.CallStatic("setCallBack", "TJSDK", "OnADCallBack");
                // bannerPos is read here, so it must be set before Init. Only BannerPos.up sends
                // true; any other position sends false.
                jo.CallStatic("setBannerUp", bannerPos == BannerPos.up);
            }
            else
            {
                TJLogError("初始化错误");
            }
        }

        public override void InitSuccess()
        {
            TJLog("初始化成功");
            // Until this runs, the Show methods below only log. The caller's action is neither
            // stored nor called, so a caller waiting on it gets no result.
            hasInit = true;
        }
        public override void InitFail()
        {
            TJLog("初始化失败");
            hasInit = false;
        }

        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示Banner广告");
            if (hasInit)
            {
                // This replaces any banner action still pending from an earlier request, and that
                // earlier action is then never invoked.
                bannerCallBack = ac;
                jo.CallStatic("showBanner");
            }
        }

        public override void CloseBanner()
        {
            TJLog("关闭Banner广告");
            if (hasInit) jo.CallStatic("closeBanner");
        }

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            if (hasInit)
            {
                insertCallBack = ac;
                jo.CallStatic("showInsert");
            }
        }

        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示闪屏广告");
            if (hasInit)
            {
                splashCallBack = ac;
                jo.CallStatic("showSplash");
            }
        }
        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励插屏广告");
            if (hasInit)
            {
                incentCallBack = ac;
                jo.CallStatic("showIncent");
            }
        }

        /// <summary>
        /// Readiness here is just hasInit; no native banner state is queried.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            if (hasInit)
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
            // The native query is evaluated first, so it runs even before init; if it returns
            // false, hasInit is not checked.
            if(jo.CallStatic<bool>("isInsertReady") && hasInit)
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

            TJLog("检测激励视频状态");
            if (jo.CallStatic<bool>("isIncentReady") && hasInit)
            {
                TJLog("视频加载好啦");
                return true;
            }
            else
            {
                TJLog("视频没加载好");
                return false;
            }
        }

        /// <summary>
        /// As with the banner, this reports only hasInit.
        /// </summary>
        public override bool IsSplashReady()
        {
            TJLog("检测开屏状态");
            if (hasInit)
            {
                TJLog("开屏加载好啦");
                return true;
            }
            else
            {
                TJLog("开屏没加载好");
                return false;
            }
        }

        public override void OnADCallBack(string result)
        {
            // result is TYPE|STATE, with a third error field read for onNoAD and onADError. For
            // example, "Insert|onNoAD|5" calls insertCallBack(false) and logs error "5". Unlisted
            // types or states leave str empty, and that empty text is logged.
            string[] arr = result.Split('|');
            string str = string.Empty;
            switch (arr[0])
            {
                case "Banner":
                    switch (arr[1])
                    {
                        case "onADReceive":
                            str = "接收到Banner广告";
                            break;
                        case "onADExposure":
                            // Banner success is decided on exposure, not on receive; a later close
                            // or click does not touch the action.
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            str = "曝光Banner广告";
                            break;

                        case "onADClicked":
                            str = "点击Banner广告";
                            break;

                        case "onADClosed":
                            str = "关闭Banner广告";
                            break;

                        case "onNoAD":
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(false);
                                bannerCallBack = null;
                            }
                            str = "无Banner广告,error:" + arr[2];
                            break;
                    }
                    break;
                case "Insert":
                    switch (arr[1])
                    {
                        case "onADReceive":
                            str = "接收到插屏广告";
                            break;
                        case "onADOpened":
                            str = "打开插屏广告";
                            break;
                        case "onADExposure":
                            str = "曝光插屏广告";
                            break;
                        case "onADClicked":
                            str = "点击插屏广告";
                            break;
                        case "onADClosed":
                            str = "关闭插屏广告";
                            // An interstitial reports true only when it closes, so the caller
                            // resumes once the ad is gone. onNoAD reports false.
                            if (insertCallBack != null)
                            {
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;

                        case "onNoAD":
                            str = "无插屏广告,error:" + arr[2];
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                    }
                    break;
                case "Incent":
                    switch (arr[1])
                    {
                        // Rewarded success comes from onADComplete and failure from onADIncomplete
                        // or onNoAD. The later onADClosed leaves the already-cleared action alone.
                        case "onADComplete":
                            str = "完成激励视频";
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onADIncomplete":
                            str = "未完成激励视频";
                            if (incentCallBack != null)
                            {
                                incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                        case "onADClosed":
                            str = "关闭激励视频";
                            break;
                        case "onADClicked":
                            str = "点击激励视频";
                            break;
                        case "onNoAD":
                            str = "无激励视频,error:" + arr[2];
                            if (incentCallBack != null)
                            {
                                incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                    }
                    break;
                // Native ad events only produce log text; no stored action is involved.
                case "Native":
                    switch (arr[1])
                    {
                        case "onADReceive":
                            str = "接收到原生广告";
                            break;

                        case "onADOpened":
                            str = "打开原生广告";
                            break;

                        case "onADExposure":
                            str = "曝光原生广告";
                            break;

                        case "onADClicked":
                            str = "点击原生广告";
                            break;

                        case "onADClosed":
                            str = "关闭原生广告";
                            break;

                        case "onNoAD":
                            str = "无原生广告,error:" + arr[2];
                            break;
                        case "onADError":
                            str = "原生广告错误,error:" + arr[2];
                            break;

                    }
                    break;
                case "Splash":
                    switch (arr[1])
                    {
                        // Splash reports true on exposure and false on onNoAD; a later close does
                        // not call the action.
                        case "onADExposure":
                            str = "曝光开屏广告";
                            if (splashCallBack != null)
                            {
                                splashCallBack(true);
                                splashCallBack = null;
                            }
                            break;

                        case "onADClicked":
                            str = "点击开屏广告";
                            break;

                        case "onADClosed":
                            str = "关闭开屏广告";
                            break;

                        case "onNoAD":
                            str = "无开屏广告,error:" + arr[2];
                            if (splashCallBack != null)
                            {
                                splashCallBack(false);
                                splashCallBack = null;
                            }
                            break;
                    }
                    break;
                // Awake events only produce log text.
                case "Awake":
                    switch (arr[1])
                    {
                        case "onADExposure":
                            str = "曝光唤醒广告";
                            break;

                        case "onADClicked":
                            str = "点击唤醒广告";
                            break;

                        case "onADClosed":
                            str = "关闭唤醒广告";
                            break;

                        case "onNoAD":
                            str = "无唤醒广告,error:" + arr[2];
                            break;
                    }
                    break;
            }
            TJLog(str);
        }
    }
}

/*
 * Wraps an Android Java ad object for banner, interstitial, rewarded video and splash ads. Init
 * takes no app id: key[0], key[1] and key[2] are the banner, interstitial and rewarded ids, and
 * splash is assumed available. Each Show stores the caller's callback and asks Java to show, and
 * OnADCallBack parses 'Kind|event' strings to resolve it. Missing ads fall back through
 * TJSDKBase.Instance. A missing splash goes to an interstitial, and a missing rewarded video tries
 * the splash and then an interstitial before reporting false.
 */
using System;
using UnityEngine;
using BelviNia.EvviTec.Tools;

namespace BelviNia.EvviTec.Ads
{
    //多酷开屏必须加载成功才会回调，合适时机尽早进行加载
    public class BaiduDuokuAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // The Java object and its callback registration are made once, while init runs on
            // every call.
            if(jo == null)
            {
                jo = new AndroidJavaObject("com.duoku.ads.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }
            jo.Call("init");
            // Here key[0] is the banner id, so the key layout differs from the app-id-first layout
            // in the base class comment.
            if (key.Length>=1 && key[0]!=null)
            {
                jo.Call("initBanner",key[0],(int)bannerPos,(int)bannerWidth);
            }
            if (key.Length >= 2 && key[1] != null)
            {
                jo.Call("initInsert", key[1]);
            }
            // Each id is optional and checked on its own, so leaving one out skips only that kind.
            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initIncent", key[2]);
            }
            // Set unconditionally, so IsSplashReady is true after any Init, even with no keys,
            // until a splash noAD event clears it.
            hasSplash = true;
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
        /// <summary>
        /// Shows the splash without checking hasSplash; readiness is checked only by callers.
        /// </summary>
        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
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
        /// <summary>
        /// Asks Java directly and starts no new load when the answer is false.
        /// </summary>
        public override bool IsIncentReady()
        {
            TJLog("检测激励视频状态");
            bool isReady = jo.Call<bool>("isIncentReady");
            TJLog(isReady ? "激励视频已加载" : "激励视频没加载好");
            return isReady;
        }
        /// <summary>
        /// Reports hasSplash, which Init sets to true and a splash noAD sets to false; only another
        /// Init sets it back to true.
        /// </summary>
        public override bool IsSplashReady()
        {
            TJLog("检测开屏状态");
            bool isReady = hasSplash;
            TJLog(isReady? "开屏已加载" : "开屏没加载好");
            return isReady;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            var args = str.Split('|');
            string type = args[0];
            switch (type)
            {
                // Banner shows resolve on the first noAD (false) or exposure (true), and receive
                // only logs.
                case AdsTypes.banner:
                    switch (args[1])
                    {
                        case AdsStates.recive:
                            TJLog("接收到Banner广告");
                            break;
                        case AdsStates.noAD:
                            TJLog("无Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(false);
                                bannerCallBack = null;
                            }
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                    }
                    break;
                case AdsTypes.insert:
                    switch (args[1])
                    {
                        case AdsStates.recive:
                            TJLog("已收到插屏广告");
                            break;
                        case AdsStates.noAD:
                            // Interstitial noAD expects a third field carrying the reason.
                            TJLog("无插屏广告:" + args[2]);
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光插屏广告");
                            break;
                        case AdsStates.closed:
                            TJLog("关闭插屏广告");
                            if (insertCallBack != null)
                            {
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                    }
                    break;
                case AdsTypes.splash:
                    switch (args[1])
                    {
                        case AdsStates.exposure:
                            TJLog("曝光开屏广告");
                            break;
                        case AdsStates.clicked:
                            TJLog("点击开屏广告");
                            break;
                        // Splash success is reported on close, after the user leaves the ad.
                        case AdsStates.closed:
                            TJLog("关闭开屏广告");
                            if (splashCallBack != null)
                            {
                                splashCallBack(true);
                                splashCallBack = null;
                            }
                            break;
                        case AdsStates.noAD:
                            // With no splash ad, the splash is no longer ready and the pending
                            // callback goes to an interstitial if one is ready, otherwise it gets
                            // false. It is cleared either way.
                            hasSplash = false;
                            if (splashCallBack != null)
                            {
                                Action<bool> ac = splashCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    splashCallBack(false);
                                }
                                splashCallBack = null;
                            }
                            break;
                    }
                    break;
                case AdsTypes.incent:
                    switch (args[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到激励视频");
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光激励视频");
                            break;
                        case AdsStates.noAD:
                            TJLog("无激励视频");
                            if (incentCallBack != null)//激发视频无广告时尝试插屏或返回失败
                            {
                                // The callback is copied so it can be passed on. The splash is
                                // tried first, then an interstitial, each checked through
                                // TJSDKBase.Instance, and the chosen Show receives the callback.
                                Action<bool> ac = incentCallBack;
                                if (TJSDKBase.Instance.IsSplashReady())
                                {
                                    TJSDKBase.Instance.ShowSplash(ac);
                                }
                                else if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    incentCallBack(false);
                                    incentCallBack = null;
                                }
                                // Cleared after every branch, so no later rewarded event from this
                                // show can call it again.
                                incentCallBack = null;
                            }
                            break;
                        // Both complete and incomplete resolve the callback, with true and false
                        // respectively.
                        case AdsStates.complete:
                            TJLog("激励视频完成");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case AdsStates.incomplete:
                            TJLog("激励视频未完成");
                            if (incentCallBack != null)
                            {
                                incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                        case AdsStates.clicked:
                            TJLog("点击激励视频");
                            break;
                        // Closing alone does not resolve the callback; it waits for complete or
                        // incomplete.
                        case AdsStates.closed:
                            TJLog("关闭激励视频");
                            break;
                        // Other rewarded states are only logged with their name.
                        default:
                            TJLog("其它激励视频回调：" + args[1]);
                            break;
                    }
                    break;
            }
        }
    }
}

/*
 * Wraps an Android Java ad object for banner, interstitial and splash ads, and uses the splash ad
 * for the rewarded slot. ShowIncent stores its callback in incentCallBack but shows the splash,
 * and splash events resolve incentCallBack. Init builds a new Java object on each call and sets up
 * each kind whose id follows the app id. OnADCallBack parses 'Kind|event' strings and reports true
 * on banner exposure or on interstitial or splash close, and false on noAD. A missing splash falls
 * back to an interstitial through TJSDKBase.Instance when one is ready.
 */
using System;
using UnityEngine;
using BelviNia.EvviTec.Tools;

namespace BelviNia.EvviTec.Ads
{
    public class AnzhiAds : AdsBase{
        public override void Init(params string[] key)
        {
            // A new Java object replaces any previous one on every Init, and no setCallBack
            // registration is made here.
            jo = new AndroidJavaObject("com.anzhi.ads.Main");
            // Without an app id nothing is set up. The app id is not sent to Java on its own and
            // only travels with each kind's init call.
            if (key.Length < 1 || key[0] == null)
            {
                TJLogError("初始化错误");//不加载其他了
                return;
            }
            if (key.Length >= 2 && key[1] != null)
            {
                jo.Call("initBanner", key[0],key[1],(int)bannerPos,(int)bannerWidth);
            }
            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initInsert", key[0],key[2]);
            }
            // Here key[3] is the splash id, and there is no separate rewarded id.
            if (key.Length >= 4 && key[3] != null)
            {
                jo.Call("initSplash", key[0],key[3]);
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
        /// <summary>
        /// Shows the splash ad as the rewarded ad; the splash closed or noAD event resolves this
        /// callback.
        /// </summary>
        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            incentCallBack = ac;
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
        /// Readiness is just whether a splash id was given at Init, not whether Java has an ad
        /// loaded.
        /// </summary>
        public override bool IsIncentReady()
        {
            TJLog("检测激励开屏状态");
            bool isReady = hasSplash;
            TJLog(isReady?"激励开屏已加载": "激励开屏没加载好");
            return isReady;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            var args = str.Split('|');
            string type = args[0];
            switch (type)
            {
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
                            TJLog("无插屏广告:"+args[2]);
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
                        // Closing the splash counts as a completed rewarded view and reports true.
                        case AdsStates.closed:
                            TJLog("关闭开屏广告");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        // Logs nothing. It hands the rewarded callback to an interstitial if
                        // TJSDKBase.Instance reports one ready, otherwise reports false, and
                        // clears the callback either way.
                        case AdsStates.noAD:
                            if (incentCallBack != null)
                            {
                                Action<bool> ac = incentCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                incentCallBack = null;
                            }
                            break;
                    }
                    break;
            }
        }

    }
}

/*
 * Wraps an Android Java ad object for banner and interstitial ads only. Init creates and registers
 * the Java object once, runs init with the app id, and sets up the banner and interstitial when
 * their ids are present. Each Show stores the callback and asks Java to show. OnADCallBack parses
 * 'Kind|event' strings, resolving banner callbacks on exposure or noAD and interstitial callbacks
 * on close or noAD, and ignores other kinds. The remaining AdsBase methods keep the base behaviour
 * of logging an error.
 */
using System;
using UnityEngine;
using BelviNia.EvviTec.Tools;

namespace BelviNia.EvviTec.Ads{
    ///百度用java.lang.ClassCastException: java.lang.Integer cannot be cast to java.lang.String
    public class BaiduAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            if(jo == null)
            {
                jo = new AndroidJavaObject("com.baidu.dynamic.Main");
                // initLoad and setCallBack run only when the Java object is first created, while
                // init runs on every call.
                jo.Call("initLoad");
                jo.Call("setCallBack", "TJSDK", "OnADCallBack");
            }
            if (key.Length>=1 && key[0]!=null)
            {
                jo.Call("init",key[0]);
            }
            else
            {
                TJLogError("初始化错误");//不加载其他了
                return;
            }
            if (key.Length >= 2 && key[1]!=null)
            {
                // Unlike the other Java wrappers here, the banner and interstitial init calls get
                // only their own id, without the app id.
                jo.Call("initBanner",key[1], (int)bannerPos,(int)bannerWidth);
            }
            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initInsert", key[2]);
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
        /// <summary>
        /// The callback is resolved by the interstitial's closed (true) or noAD (false) event.
        /// </summary>
        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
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
        /// Events for kinds other than banner and interstitial, and states not listed, pass through
        /// without effect.
        /// </summary>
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
                        // Success is reported on close, so the caller resumes after the ad is
                        // dismissed.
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
            }
        }

    }
}

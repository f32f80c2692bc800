/*
 * Bridges the TJAds interface to a native Android ad plugin that covers banner, interstitial and
 * splash shows. ShowAD stores the caller's callbacks in insertCallback or splashCallback and then
 * starts the native show. The plugin reports back through TJMosAds_OnCallback with strings such as
 * Insert|onADClosed, which are routed to whichever callbacks were stored last. OnInit must run
 * first, because until it creates jo on Android, ADReady returns false.
 */
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using System;
using EventType = VELMENEX.DevKit.EventType;
using VELMENEX.SDK.TJMosAds;

namespace VELMENEX.SDK.TJMosAds
{
	public class Manager : TJAds.Api
	{
        public string AppId;
        public string SecretKey;
        public string Channel;

        AndroidJavaObject jo;

        public void TJMosAds_OnCallback(string str)
        {
            Debug.Log("TJMosAds_OnCallback = " + str);
            // The message is split on '|': Insert|onADClosed gives strs[0] Insert and strs[1]
            // onADClosed, which runs EventType.关闭 on insertCallback; for a reward3 show that in
            // turn runs EventType.发放奖励. Banner events are read but change nothing.
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "Banner":
                    switch (strs[1])
                    {
                        case "onADReceive":
                        case "onNoAD":
                        case "onADExposure":
                            break;
                    }
                    break;
                case "Insert":
                    switch (strs[1])
                    {
                        case "onADReceive":
                            break;
                        case "onADExposure":
                            if(insertCallback != null)  insertCallback.Run(EventType.曝光);
                            break;
                        case "onADClosed":
                            if(insertCallback != null)  insertCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if(insertCallback != null)  insertCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onADExposure":
                            if(splashCallback != null)  splashCallback.Run(EventType.曝光);
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if(splashCallback != null)  splashCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if(splashCallback != null)  splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
            }
        }
        #region 生成代码，请勿修改
        public override float AdsCounter(TJAds.Type type)
        {
            // The counter comes from TJAds configuration for the type, not from the plugin.
            return TJAds.CfgRatio2Counter(type);
        }

        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            // jo is null off Android and before OnInit, so every type reports not ready.
            if (jo == null) return false;
            switch (type)
            {
                case TJAds.Type.banner:
                    return BannerReady();
                case TJAds.Type.normal:
                // reward3 is served by the interstitial, reward1 by the video path that in turn
                // uses the splash, and reward2 by the splash, so reward1 and reward2 always count
                // as ready once jo exists.
                case TJAds.Type.reward3:
                    return InsertReady();
                case TJAds.Type.reward1:
                    return VideoReady();
                case TJAds.Type.reward2:
                    return SplashReady();
            }
            return false;
        }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            // The caller's callbacks go with the show; a rewarded show pays when its ad is closed.
            CallbackInfo callback = param.cbi.Clone();
            switch (type)
            {
                case TJAds.Type.banner:
                    ShowBanner();
                    break;
                case TJAds.Type.normal:
                    ShowInsert(callback);
                    break;
                case TJAds.Type.reward1:
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowVideo(callback);
                    break;
                case TJAds.Type.reward2:
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowSplash(callback);
                    break;
                case TJAds.Type.reward3:
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowInsert(callback);
                    break;
            }
        }

        public override void RemoveAD(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {
                case TJAds.Type.banner:
                    RemoveBanner();
                    break;
            }
        }

        bool BannerReady()
        {
            return jo.Call<bool>("isBannerReady");
        }

        bool InsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        void RemoveBanner()
        {
            jo.Call("closeBanner");
        }

        void ShowBanner()
        {
            jo.Call("showBanner");
        }

        void ShowInsert(CallbackInfo cbi)
        {
            // Storing the callbacks replaces those of any earlier interstitial, so normal and
            // reward3 shows share this one slot.
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        void ShowSplash(CallbackInfo cbi)
        {
            splashCallback = cbi;
            jo.Call("showSplash");
        }

        void ShowVideo(CallbackInfo cbi)
        {
            // Video shows are played as splash shows, so their events arrive under Splash and run
            // splashCallback.
            ShowSplash(cbi);
        }

        bool SplashReady()
        {
            return true;
        }

        bool VideoReady()
        {
            return SplashReady();
        }

        #endregion

        /// <summary>
        /// Each field holds the callbacks of the latest show of its kind; both stay null until the
        /// first such show.
        /// </summary>
        CallbackInfo insertCallback;
        CallbackInfo splashCallback;
        #region 私有方法
        public override void OnInit()
        {
            // Off Android the method returns early and jo stays null.
            if (Application.platform != RuntimePlatform.Android) return;
            jo = new AndroidJavaObject("com.yixin.ads.Main");
            // The callback name is registered before init, and the banner and interstitial are
            // prepared right after it; the string must keep matching TJMosAds_OnCallback.
            jo.Call("setCallBack", "TJDK", "TJMosAds_OnCallback");
            jo.Call("init", AppId, SecretKey, Channel);
            jo.Call("initBanner", 0, 0);
            jo.Call("initInsert");
        }

        void Start()
        {
            DoInit();
        }
        #endregion
    }
}

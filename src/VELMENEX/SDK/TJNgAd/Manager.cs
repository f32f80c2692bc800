#if UNITY_ANDROID && TJDK_ON
#pragma warning disable
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using System;
using EventType = VELMENEX.DevKit.EventType;
using VELMENEX.SDK.TJNgAd;

namespace VELMENEX.SDK.TJNgAd
{
	#region 生成代码，请勿修改
	#endregion

	public class Manager : TJAds.Api
	{
        public string appID, BannerKey, InsertKey, VideoKey, SplashKey;
        AndroidJavaObject jo;

        public void TJNgAd_OnCallback(string str)
        {
            Debug.Log("TJNgAd_OnCallback = " + str);
            int pos = str.IndexOf('=') + 1;
            if (pos > 0 && pos < str.Length) str = str.Substring(pos);
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "Banner":
                    switch (strs[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (bannerCallback != null) bannerCallback.Run(EventType.没有广告);
                            break;
                        case "onADExposure":
                            if (bannerCallback != null) bannerCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "Insert":
                    switch (strs[1])
                    {
                        case "onADReceive":
                            break;
                        case "onADExposure":
                            if (insertCallback != null)
                            {
                                insertCallback.Run(EventType.曝光);
                                insertCallback.Set(EventType.曝光, null);
                            }
                            break;
                        case "onADClosed":
                            if (insertCallback != null) insertCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if (insertCallback != null) insertCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onADExposure":
                            if (splashCallback != null) splashCallback.Run(EventType.曝光);
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (splashCallback != null) splashCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if (splashCallback != null) splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "Incent":
                    switch (strs[1])
                    {
                        case "onADExposure":
                            if (videoCallback != null) videoCallback.Run(EventType.曝光);
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (videoCallback != null) videoCallback.Run(EventType.关闭);
                            break;
                        case "onADComplete":
                            if (videoCallback != null) videoCallback.Run(EventType.结束);
                            break;
                        case "onNoAD":
                            if (videoCallback != null) videoCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
            }
        }


        #region 生成代码，请勿修改
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            if (jo == null)
                return false;
            switch (type)
            {
                case TJAds.Type.banner:
                    return true;
                case TJAds.Type.normal:
                case TJAds.Type.reward3:
                    return InsertReady();
                case TJAds.Type.reward1:
                    return VideoReady();
                case TJAds.Type.reward2:
                    return true;
            }
            return false;
        }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            CallbackInfo callback = param.cbi.Clone();
            switch (type)
            {
                case TJAds.Type.banner:
                    ShowBanner(callback);
                    break;
                case TJAds.Type.normal:
                    ShowInsert(callback);
                    break;
                case TJAds.Type.reward1:
                    callback.Add(EventType.结束, () => {
                        callback.Run(EventType.发放奖励);
                    });
                    ShowVideo(callback);
                    break;
                case TJAds.Type.reward2:
                    callback.Add(EventType.关闭, () => {
                        callback.Run(EventType.发放奖励);
                    });
                    ShowSplash(callback);
                    break;
                case TJAds.Type.reward3:
                    callback.Add(EventType.关闭, () => {
                        callback.Run(EventType.发放奖励);
                    });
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

        bool InsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }


        void RemoveBanner()
        {
            jo.Call("closeBanner");
        }

        void ShowBanner(CallbackInfo cbi)
        {
            jo.Call("showBanner");
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("showIncent");
        }

        bool VideoReady()
        {
            return jo.Call<bool>("isIncentReady");
        }

        void ShowSplash(CallbackInfo cbi)
        {
            splashCallback = cbi;
            jo.Call("showSplash");
        }
        #endregion

        #region 通用功能
        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo splashCallback;
        public override void OnInit()
        {
            RuntimePlatform platform = Application.platform;
            {
                if (platform == RuntimePlatform.Android)
                {
                    jo = new AndroidJavaObject("com.aligame.Main");
                    jo.Call("setCallBack", "TJDK", "TJNgAd_OnCallback");
                    jo.Call("init", appID);
                    jo.Call("initBanner", appID, BannerKey, 0, 0);
                    jo.Call("initInsert", appID, InsertKey);
                    jo.Call("initIncent", appID, VideoKey);
                    jo.Call("initSplash", appID, SplashKey);
                }
            }
        }
        #endregion

        #region 私有方法
        void Start()
        {
            DoInit();
        }
        #endregion
    }
}
#pragma warning restore
#endif

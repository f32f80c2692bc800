#if UNITY_ANDROID && TJDK_ON

using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using System;
using EventType = VELMENEX.DevKit.EventType;
using VELMENEX.SDK.TJMosAdsDynamic;

namespace VELMENEX.SDK.TJMosAdsDynamic
{
	public class Manager : TJAds.Api
	{
        public string AppId;
        public string SecretKey;
        public string Channel;

        AndroidJavaObject jo;

        public void TJMosAdsDynamic_OnCallback(string str)
        {
            Debug.Log("TJMosAdsDynamic_OnCallback = " + str);
            int pos = str.IndexOf('=') + 1;
            if (pos > 0 && pos < str.Length)
            {
                str = str.Substring(pos);
            }
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "Banner":
                    switch (strs[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (bannerCallback != null)
                                bannerCallback.Run(EventType.没有广告);
                            break;
                        case "onADExposure":
                            if (bannerCallback != null)
                                bannerCallback.Run(EventType.曝光);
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
                                insertCallback.Run(EventType.曝光);
                            break;
                        case "onADClosed":
                            if (insertCallback != null)
                                insertCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if (insertCallback != null)
                                insertCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onADExposure":
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (splashCallback != null)
                                splashCallback.Run(EventType.曝光);
                            if (splashCallback != null)
                                splashCallback.Run(EventType.关闭);
                            break;
                        case "onNoAD":
                            if (splashCallback != null)
                                splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "Incent":
                    switch (strs[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (videoCallback != null)
                                videoCallback.Run(EventType.没有广告);
                            break;
                        case "onADComplete":
                            if (videoCallback != null)
                                videoCallback.Run(EventType.结束);
                            break;
                        case "onADIncomplete":
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (videoCallback != null)
                                videoCallback.Run(EventType.关闭);
                            break;
                    }
                    break;
            }
        }
        #region 生成代码，请勿修改
        public override float AdsCounter(TJAds.Type type)
        {
            return TJAds.CfgRatio2Counter(type);
        }
        
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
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
                    callback.Add(EventType.曝光, () => {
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
            if(videoCallback != null) videoCallback.Run(EventType.曝光);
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

        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        CallbackInfo splashCallback;
        CallbackInfo videoCallback;
        #region 通用功能
        public override void OnInit()
        {
            RuntimePlatform platform = Application.platform;
            {
                if (platform == RuntimePlatform.Android)
                {
                    jo = new AndroidJavaObject("com.tjyx.dynamic.Main");
                    jo.Call("initLoad");
                    jo.Call("setCallBack", "TJDK", "TJMosAdsDynamic_OnCallback");
                    jo.Call("init", AppId, SecretKey, Channel);
                    jo.Call("initBanner", 0, 0);
                    jo.Call("initInsert");
                    jo.Call("initIncent");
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
#endif

/*
 * Bridges the shared ad API to an Android Java object for banner, interstitial, video and splash
 * ads. OnInit only binds jo on Android, so ADReady returns false elsewhere. ShowAD stores one
 * CallbackInfo per format. The callback method then runs events on that object from single-word
 * messages such as 'onVideoDismiss'. For the reward types, ShowAD adds a handler that turns a
 * close or an exposure into EventType.发放奖励.
 */
using System;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.IAP;
using UnityEngine;

namespace VELMENEX.SDK.LestoreAD
{
    public class Manager : TJAds.Api
    {
        void Start()
        {
            DoInit();
        }

        AndroidJavaObject jo;

        public override void OnInit()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        using(AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.LestoreAD.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Only strs[0] is read. Each message name maps straight to one event on one stored
        /// callback, and unknown names are ignored.
        /// </summary>
        public void LestoreAD_OnCallback(string str)
        {
            Debug.Log("LestoreAD_OnCallback = " + str);
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "onInterstitialDismiss":
                    insertCallback.Run(EventType.关闭);
                    break;
                case "onInterstitialRequestFailed":
                    insertCallback.Run(EventType.没有广告);
                    break;
                case "onInterstitialShowSuccess":
                    insertCallback.Run(EventType.曝光);
                    break;
                case "onVideoDismiss":
                    videoCallback.Run(EventType.关闭);
                    break;
                case "onVideoShowSuccess":
                    videoCallback.Run(EventType.曝光);
                    break;
                case "onSplashDismiss":
                    splashCallback.Run(EventType.关闭);
                    break;
                case "onSplashRequestFailed":
                    splashCallback.Run(EventType.没有广告);
                    break;
                case "onSplashShowSuccess":
                    splashCallback.Run(EventType.曝光);
                    break;
            }
        }

        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo splashCallback;

        /// <summary>
        /// Only video asks the Java side. Banner, normal and reward3 are reported ready without a
        /// check, and reward2 is never ready here.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            if (jo == null) return false;
            switch (type)
            {
                case TJAds.Type.banner:
                    return true;
                case TJAds.Type.normal:
                    return true;
                case TJAds.Type.reward1:
                    return VideoReady();
                case TJAds.Type.reward2:
                    return false;
                case TJAds.Type.reward3:
                    return true;
            }
            return false;
        }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            // Handlers are added to the object from param.cbi.Clone(), not to param.cbi.
            var cbi = param.cbi.Clone();
            switch (type)
            {
                case TJAds.Type.banner:
                    ShowBanner(cbi, (int)param.place);
                    break;
                case TJAds.Type.normal:
                    ShowInsert(cbi);
                    break;
                case TJAds.Type.reward1:
                    // reward1 pays out when the video closes, because no completion message is
                    // mapped in the callback method.
                    cbi.Add(EventType.关闭, () => { cbi.Run(EventType.发放奖励); });
                    ShowVideo(cbi);
                    break;
                case TJAds.Type.reward2:
                    // reward2 pays out when the splash is exposed.
                    cbi.Add(EventType.曝光, () => { cbi.Run(EventType.发放奖励); });
                    ShowSplash(cbi);
                    break;
                case TJAds.Type.reward3:
                    // reward3 shows the interstitial and pays out when it closes.
                    cbi.Add(EventType.关闭, () => { cbi.Run(EventType.发放奖励); });
                    ShowInsert(cbi);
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

        void RemoveBanner()
        {
            jo.Call("RemoveBanner");
        }

        /// <summary>
        /// EventType.曝光 runs as soon as the Java call returns, not from a callback message.
        /// </summary>
        void ShowBanner(CallbackInfo cbi, int gravity)
        {
            jo.Call("ShowBanner", gravity);
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        /// <summary>
        /// The field is set before the call so the reply message finds this request's object; a
        /// newer interstitial request replaces it.
        /// </summary>
        void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("ShowInsert");
        }

        void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("ShowVideo");
        }

        bool VideoReady()
        {
            return jo.Call<bool>("VideoReady");
        }

        void ShowSplash(CallbackInfo cbi)
        {
            splashCallback = cbi;
            jo.Call("ShowSplash");
        }
    }
}

/*
 * Connects the shared ad API to an Android Java object for banner, interstitial, video and splash
 * ads. Messages arrive as 'Format|event' and run against the CallbackInfo that the matching Show
 * method stored. Each reward type pays out at a different point: reward1 on video completion,
 * reward2 on splash exposure and reward3 when the interstitial closes.
 */
using System;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.IAP;
using UnityEngine;

namespace VELMENEX.SDK.MimoSdk
{
    public class Manager : TJAds.Api
    {
        public string appID;
        public string banner;
        public string 插屏;
        public string 开屏;

        void Start()
        {
            DoInit();
        }

        AndroidJavaObject jo;

        /// <summary>
        /// Binds jo only on Android; no Init call is made on the Java side here.
        /// </summary>
        public override void OnInit()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        using(AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.MimoSdk.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");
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
        /// For example, 'Video|onVideoComplete' runs EventType.结束 on videoCallback, which for
        /// reward1 also triggers EventType.发放奖励.
        /// </summary>
        public void MimoSdk_OnCallback(string str)
        {
            Debug.Log("MimoSdk_OnCallback = " + str);
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "Insert":
                    switch (strs[1])
                    {
                        case "onAdDismissed":
                            insertCallback.Run(EventType.关闭);
                            break;
                        // After the first present message runs EventType.曝光, that entry is set to
                        // null with Set.
                        case "onAdPresent":
                            insertCallback.Run(EventType.曝光);
                            insertCallback.Set(EventType.曝光, null);
                            break;
                    }
                    break;
                case "Video":
                    switch (strs[1])
                    {
                        case "onAdDismissed":
                            videoCallback.Run(EventType.关闭);
                            break;
                        case "onAdPresent":
                            videoCallback.Run(EventType.曝光);
                            break;
                        case "onVideoComplete":
                            videoCallback.Run(EventType.结束);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onAdDismissed":
                            if (splashCallback != null) splashCallback.Run(EventType.关闭);
                            break;
                        case "onAdPresent":
                            if (splashCallback != null) splashCallback.Run(EventType.曝光);
                            break;
                        // A failure and an exception both report EventType.没有广告 to the splash
                        // caller.
                        case "onAdFailed":
                        case "Exception":
                            if (splashCallback != null) splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
            }
        }

        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo splashCallback;

        /// <summary>
        /// Banner and reward2 are reported ready without asking the Java side; normal and reward3
        /// share the interstitial check.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {
                case TJAds.Type.banner:
                    return true;
                case TJAds.Type.normal:
                    return InsertReady();
                case TJAds.Type.reward1:
                    return VideoReady();
                case TJAds.Type.reward2:
                    return true;
                case TJAds.Type.reward3:
                    return InsertReady();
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
                    // The reward handler hangs on EventType.结束, which the callback runs only for
                    // onVideoComplete. Closing the video runs EventType.关闭, which has no reward
                    // handler here.
                    cbi.Add(EventType.结束, () => { cbi.Run(EventType.发放奖励); });
                    ShowVideo(cbi);
                    break;
                case TJAds.Type.reward2:
                    cbi.Add(EventType.曝光, () => { cbi.Run(EventType.发放奖励); });
                    ShowSplash(cbi);
                    break;
                case TJAds.Type.reward3:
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
        /// Reports exposure straight after the Java call returns.
        /// </summary>
        void ShowBanner(CallbackInfo cbi, int gravity)
        {
            jo.Call("ShowBanner", gravity);
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        bool InsertReady()
        {
            return jo.Call<bool>("InsertReady");
        }

        /// <summary>
        /// The field is set before the Java call so the present and dismiss messages run on this
        /// request's object; a newer interstitial request replaces it.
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

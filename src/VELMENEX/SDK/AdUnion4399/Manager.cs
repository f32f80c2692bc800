/*
 * Connects the AdUnion4399 Java singleton, fetched in OnInit on Android, to the TJAds calls:
 * ADReady and ShowAD map each TJAds.Type to banner, interstitial, video or splash calls.
 * Interstitial, video and splash shows store their callback in a field, and AdUnion4399_OnCallback
 * turns reported strings into events on those stored callbacks, so only the latest show of each
 * kind receives later events.
 */
using VELMENEX;
using UnityEngine;

using VELMENEX.DevKit;
using Game = VELMENEX.DevKit.Game;
using EventType = VELMENEX.DevKit.EventType;
using static TJAds;

namespace VELMENEX.SDK.AdUnion4399
{
    public class Manager : Api
    {
        AndroidJavaObject jo;

        public override void OnInit()
        {
            if (Application.platform != RuntimePlatform.Android) return;

            // The using block disposes the class handle once the static instance field has been
            // read; jo keeps the object.
            using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.AdUnion4399.Act"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("instance");
            }
        }

        void Start()
        {
            DoInit();
        }

        //========

        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo splashCallback;

        public void AdUnion4399_OnCallback(string str)
        {
            Debug.Log("AdUnion4399_OnCallback = " + str);
            // Messages have the form key|…, and only the first field is read; unknown keys are
            // ignored, and a null stored callback skips the event.
            string[] ss = str.Split('|');
            string key = ss[0];
            switch(key)
            {
                case "onInterstitialClosed"://插屏消失
                    if(insertCallback != null)
                        insertCallback.Run(EventType.关闭);
                    break;
                case "onVideoAdShow"://激励视频开始展示或播放
                    if(videoCallback != null) 
                        videoCallback.Run(EventType.曝光);
                    break;
                case "onVideoAdClosed"://激励视频消失
                    // 结束 comes before 关闭, so for reward1 the 发放奖励 action added on 结束 runs before
                    // the close is reported.
                    if(videoCallback != null)
                        videoCallback.Run(EventType.结束);
                    
                    if(videoCallback != null)
                        videoCallback.Run(EventType.关闭);
                    break;
                case "onSplashDismissed"://闪屏用户关闭或自动关闭
                    if (splashCallback != null) 
                        splashCallback.Run(EventType.关闭);
                    break;
                case "onSplashExposure"://闪屏曝光成功展示出来
                    if (splashCallback != null)
                        splashCallback.Run(EventType.曝光);
                    break;
                case "onSplashLoadFailed"://闪屏加载失败，
                    if (splashCallback != null)
                        splashCallback.Run(EventType.没有广告);
                    break;
            }
        }

        /********************/
        /*** Implemention ***/
        /********************/

        /*** AdsApi ***/
        public override bool ADReady(TJAds.Param param, Type type)
        {
            // banner and reward2 report ready without asking the SDK; normal and reward3 both use
            // the interstitial cache, reward1 uses the video cache, and any other type is not
            // ready.
            switch (type)
            {
                case Type.banner:
                    return true;
                case Type.normal://插屏
                    return InsertReady();
                case Type.reward1://激励视频
                    return VideoReady();
                case Type.reward2://开屏广告
                    return true;
                case Type.reward3:
                    return InsertReady();
            }
            return false;
        }

        public override void ShowAD(TJAds.Param param, Type type)
        {
            // Handlers added below go onto the Clone result, not onto param.cbi.
            CallbackInfo callback = param.cbi.Clone();
            switch (type)
            {
                case Type.banner:
                    ShowBanner(callback, (int)param.place);
                    break;
                case Type.normal:
                    ShowInsert(callback);
                    break;
                case Type.reward1:
                    callback.Add(EventType.结束, () => { callback.Run(EventType.发放奖励); });
                    ShowVideo(callback);
                    break;
                case Type.reward2:
                    // reward2 grants on 曝光, that is once the splash is shown, not when it closes.
                    callback.Add(EventType.曝光, () => { callback.Run(EventType.发放奖励); });
                    ShowSplash(callback);
                    break;
                case Type.reward3:
                    // reward3 shows an interstitial and grants on 关闭: ShowInsert reports 曝光 at
                    // once, and the later onInterstitialClosed message brings 关闭, which runs 发放奖励
                    // through the action added here.
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowInsert(callback);
                    break;
                default:
                    break;
            }
        }

        public override void RemoveAD(TJAds.Param param, Type type)
        {
            switch(type)
            {
                // Only banners can be removed; other types do nothing.
                case Type.banner://横幅
                    RemoveBanner();
                    break;
                default:
                    break;
            }
        }

        /*** Extern Implemention ***/
        /***** Insert *****/
        //判断插屏广告是否有缓存
        bool InsertReady()
        {
            return jo.Call<bool>("InsertReady");
        }

        /***** Banner *****/
        //移除banner广告
        void RemoveBanner()
        {
            jo.Call("RemoveBanner");
        }

        //展示横幅
        void ShowBanner(CallbackInfo cbi, int gravity)
        {
            // place, cast to int, is passed as the banner gravity, and 曝光 is reported right after
            // the call without waiting for the SDK.
            jo.Call("ShowBanner", gravity);

            if (cbi != null) cbi.Run(EventType.曝光);
        }

        //展示插屏
        void ShowInsert(CallbackInfo cbi)
        {
            // Stored before the Java call so the later onInterstitialClosed message reaches this
            // callback; 曝光 is reported at once after the call.
            insertCallback = cbi;

            jo.Call("ShowInsert");

            if (insertCallback != null) insertCallback.Run(EventType.曝光);
        }

        /***** Video *****/
        //展示视频广告
        void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;

            jo.Call("ShowVideo");
        }

        //判断视频广告是否有缓存
        bool VideoReady()
        {
            return jo.Call<bool>("VideoReady");
        }

        /***** Splash *****/
        //展示开屏广告
        void ShowSplash(CallbackInfo cbi)
        {
            // Splash 曝光, 关闭 and 没有广告 all arrive later through AdUnion4399_OnCallback.
            splashCallback = cbi;

            jo.Call("ShowSplash");
        }
    }
}

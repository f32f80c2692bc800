/*
 * Connects the DuoKuAdSDK Java singleton, fetched in OnInit, to the TJAds calls. For normal and
 * reward3, ADReady checks the SDK caches and records in insertType whether the custom or the
 * regular interstitial will be used, and ShowAD then shows that one, so ADReady must run before
 * ShowAD. DuoKuAdSDK_OnCallback turns reported strings into events on the callbacks stored by the
 * show methods, and rewarded types add an action that runs EventType.发放奖励.
 */
using VELMENEX;
using UnityEngine;

using VELMENEX.DevKit;
using Game = VELMENEX.DevKit.Game;
using EventType = VELMENEX.DevKit.EventType;
using static TJAds;

namespace VELMENEX.SDK.DuoKuAdSDK
{
    public class Manager : Api
    {
        AndroidJavaObject jo;

        public override void OnInit()
        {
            // jo is assigned in OnInit, which the instance getter runs on first access and Start
            // runs otherwise, so a Ready or Show call before Start finds it. Off Android it stays
            // unset and no ad is ready.
            if (Application.platform != RuntimePlatform.Android) return;

            using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.DuoKuAdSDK.Act"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("instance");
            }
        }

        void Start()
        {
            DoInit();
        }

        //========

        /*************/
        /*** Event ***/
        /*************/

        int insertType;
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo customInsertCallback;
        CallbackInfo customSplashCallback;

        public void DuoKuAdSDK_OnCallback(string str)
        {
            Debug.Log("DuoKuAdSDK_OnCallback = " + str);
            // Messages are group|event: the first field picks the ad kind and the second the
            // event, so "Video|onComplete" runs 结束 on videoCallback. Unmatched groups or events
            // are ignored.
            string[] ss = str.Split('|');
            string key = ss[0];
            if (key == "Insert")
            {
                key = ss[1];
                if (key == "onSuccess")
                {
                    // For the regular interstitial, onSuccess maps to 结束, not 曝光; reward3 still
                    // grants only on 关闭.
                    insertCallback.Run(EventType.结束);
                }
                else if (key == "VIEW_CLOSE")
                {
                    insertCallback.Run(EventType.关闭);
                }
            }
            else if (key == "Video")
            {
                key = ss[1];
                if (key == "onComplete")
                {
                    videoCallback.Run(EventType.结束);
                }
                else if (key == "VIEW_CLOSE")
                {
                    videoCallback.Run(EventType.关闭);
                }
            }
            else if (key == "CustomInsert")
            {
                key = ss[1];
                if (key == "onSuccess")
                {
                    // Custom interstitial exposure comes only from this message, since
                    // ShowCustomInsert reports nothing itself.
                    customInsertCallback.Run(EventType.曝光);
                }
                else if (key == "dismiss")
                {
                    customInsertCallback.Run(EventType.关闭);
                }
            }
            else if (key == "customSplash")
            {
                // The group name is matched exactly, with a lowercase c.
                key = ss[1];
                if (key == "onSuccess")
                {
                    if (customSplashCallback != null) customSplashCallback.Run(EventType.曝光);
                }
                else if (key == "onFailed")
                {
                    if (customSplashCallback != null) customSplashCallback.Run(EventType.没有广告);
                }
                else if (key == "close")
                {
                    if (customSplashCallback != null) customSplashCallback.Run(EventType.关闭);
                }
            }
        }

        /********************/
        /*** Implemention ***/
        /********************/

        /*** AdsApi ***/
        public override bool ADReady(TJAds.Param param, Type type)
        {
            // This check comes before any Java call, so the Ready helpers called from here are
            // only reached with jo set.
            if (jo == null) return false;
            switch (type)
            {
                case Type.banner:
                    return true;
                case Type.normal:
                    // The custom interstitial is preferred: with both cached insertType becomes 2,
                    // with only the regular one it becomes 1, and with neither the result is false
                    // and insertType keeps its old value.
                    if (CustomInsertReady())
                    {
                        insertType = 2;
                        return true;
                    }
                    else if (InsertReady())
                    {
                        insertType = 1;
                        return true;
                    }
                    return false;
                case Type.reward1:
                    return VideoReady();
                case Type.reward2:
                    // reward2 is never ready here, and ShowAD has no case for it.
                    return false;
                case Type.reward3:
                    if (CustomInsertReady())
                    {
                        insertType = 2;
                        return true;
                    }
                    else if (InsertReady())
                    {
                        insertType = 1;
                        return true;
                    }
                    return false;
            }
            return false;
        }
        
        public override void ShowAD(TJAds.Param param, Type type)
        {
            // Handlers are added to the Clone result, not to param.cbi.
            CallbackInfo callback = param.cbi.Clone();
            switch(type)
            {
                case Type.banner:
                    ShowBanner(callback, (int)param.place);
                    break;
                case Type.normal:
                    // insertType comes from the last ADReady call; at its starting value of 0
                    // nothing is shown.
                    switch (insertType)
                    {
                        case 1:
                            ShowInsert(callback);
                            break;
                        case 2:
                            ShowCustomInsert(callback);
                            break;
                        default:
                            break;
                    }
                    break;
                case Type.reward1:
                    // reward1 grants on 结束, which Video|onComplete reports.
                    callback.Add(EventType.结束, () => { callback.Run(EventType.发放奖励); });
                    ShowVideo(callback);
                    break;
                case Type.reward3:
                    // reward3 grants on 关闭, which comes from Insert|VIEW_CLOSE or
                    // CustomInsert|dismiss depending on insertType.
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    switch (insertType)
                    {
                        case 1:
                            ShowInsert(callback);
                            break;
                        case 2:
                            ShowCustomInsert(callback);
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        public override void RemoveAD(TJAds.Param param, Type type)
        {
            switch (type)
            {
                case Type.banner:
                    RemoveBanner();
                    break;
            }
        }

        /*** Extern Implemention ***/
        /***** Banner *****/
        void RemoveBanner()
        {
            jo.Call("RemoveBanner");
        }

        void ShowBanner(CallbackInfo cbi, int gravity)
        {
            // place, cast to int, is the banner gravity; 曝光 is reported right after the call.
            jo.Call("ShowBanner", gravity);

            if (cbi != null) cbi.Run(EventType.曝光);
        }

        /***** Insert *****/
        bool InsertReady()
        {
            return jo.Call<bool>("InsertReady");
        }

        void ShowInsert(CallbackInfo cbi)
        {
            // Each show replaces the stored callback, so only the latest interstitial gets later
            // events.
            insertCallback = cbi;
            jo.Call("ShowInsert");
        }

        /***** Video *****/
        bool VideoReady()
        {
            return jo.Call<bool>("VideoReady");
        }

        void ShowVideo(CallbackInfo cbi)
        {
            // Stored before the Java call; here 曝光 is reported at once, while 结束 and 关闭 come later
            // through DuoKuAdSDK_OnCallback.
            videoCallback = cbi;
            jo.Call("ShowVideo");

            if(videoCallback != null) videoCallback.Run(EventType.曝光);
        }

        /***** CustomInsert *****/
        bool CustomInsertReady()
        {
            return jo.Call<bool>("CustomInsertReady");
        }

        void ShowCustomInsert(CallbackInfo cbi)
        {
            // Replaces the stored custom callback; its 曝光 and 关闭 come only from the CustomInsert
            // messages.
            customInsertCallback = cbi;
            jo.Call("ShowCustomInsert");
        }

        /***** CustomSplash *****/
        void ShowCustomSplash(CallbackInfo cbi)
        {
            customSplashCallback = cbi;
            jo.Call("ShowCustomSplash");
        }
    }
}

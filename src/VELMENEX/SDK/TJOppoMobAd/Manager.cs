/*
 * Connects the game's ad requests to a Java ad object on Android. OnInit creates the object,
 * registers the callback method name, and prepares the banner, interstitial and rewarded video
 * units. On other platforms the object stays null and every ad reports not ready. ShowAD stores a
 * clone of the caller's callbacks and asks the Java side to show. TJOppoMobAd_OnCallback later
 * turns the Java side's text reports into EventType events on that stored clone. Rewarded types
 * get an extra handler that raises 发放奖励 when the matching event arrives.
 */
using System;
using VELMENEX.DevKit;
using static TJAds;
using Type = TJAds.Type;
using UnityEngine;

namespace VELMENEX.SDK.TJOppoMobAd {
    public class Manager : Api {
        public string AppId;
        public string BannerKey;
        public string InsertKey;
        public string SplashKey;
        public string VideoKey;
        /// <summary>
        /// Null until OnInit runs on Android. ADReady checks it, but the show, remove and ready
        /// helpers call it directly, so ShowAD and RemoveAD depend on initialisation having
        /// happened.
        /// </summary>
        private AndroidJavaObject jo;

        public override void OnInit() {
            var platform = Application.platform;
            if (platform == RuntimePlatform.Android) {
                jo = new AndroidJavaObject("com.oppo.ads.Main");
                // The method name given here matches TJOppoMobAd_OnCallback below, so renaming one
                // without the other disconnects them.
                jo.Call("setCallBack", "TJDK", "TJOppoMobAd_OnCallback");
                jo.Call("init", AppId);
                jo.Call("initBanner", BannerKey, 0, 1);
                jo.Call("initInsert", InsertKey);
                jo.Call("initIncent", VideoKey);
            }
        }

        private void Start() {
            this.DoInit();
        }

        private CallbackInfo bannerCallback;
        /// <summary>
        /// Each field holds the callbacks of the latest show of its kind and is overwritten by the
        /// next show, so a late report from an earlier ad reaches the newer caller.
        /// </summary>
        private CallbackInfo insertCallback;
        private CallbackInfo videoCallback;
        public void TJOppoMobAd_OnCallback(string str) {
            Debug.Log("TJOppoMobAd_OnCallback = " + str);
            // This strips any prefix up to the first '='. For "x=Insert|onADClosed" index is 2 and
            // str becomes "Insert|onADClosed". With no '=' index is 0, and with '=' as the last
            // character index equals Length; in both cases str is left unchanged.
            int index = str.IndexOf('=') + 1;
            if (index > 0 && index < str.Length)
                str = str.Substring(index);
            string[] arr = str.Split('|');
            // The first field picks the ad kind and the second the event. Combinations not listed
            // are ignored, and a recognised first field needs a second field to read.
            switch (arr[0]) {
                case "Banner":
                    switch (arr[1]) {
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
                    switch (arr[1]) {
                        case "onADReceive":
                        case "onNoAD":
                            break;
                        case "onADExposure":
                            if (insertCallback != null) insertCallback.Run(EventType.曝光);
                            break;
                        case "onADClosed":
                            if (insertCallback != null) insertCallback.Run(EventType.关闭);
                            break;
                    }
                    break;
                case "Splash":
                    switch (arr[1]) {
                        case "onADExposure":
                        case "onADClicked":
                        case "onADClosed":
                            break;
                        case "onNoAD":
                            break;
                    }
                    break;
                case "Incent":
                    switch (arr[1]) {
                        case "onADReceive":
                        case "onNoAD":
                            break;
                        case "onADComplete":
                            if (videoCallback != null) videoCallback.Run(EventType.结束);
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (videoCallback != null) videoCallback.Run(EventType.关闭);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns false for every type until jo exists. reward2 is never offered, and reward3
        /// shares interstitial readiness because ShowAD plays it as an interstitial.
        /// </summary>
        public override bool ADReady(Param param, Type type) {
            if (jo == null) return false;
            switch (type) {
                case Type.banner: //横幅
                    return BannerReady();
                case Type.normal: //插屏
                    return InsertReady();
                case Type.reward1: //视频
                    return VideoReady();
                case Type.reward2: // 积分
                    return false;
                case Type.reward3: // 弹窗插屏
                    return InsertReady();
            }

            return false;
        }

        public override void ShowAD(Param param, Type type) {
            // Handlers are added to the clone, not to param.cbi, so the reward wiring below
            // belongs to this one show.
            var callback = param.cbi.Clone();
            switch (type) {
                case Type.banner: //横幅
                    ShowBanner(callback);
                    break;
                case Type.normal: //插屏
                    ShowInsert(callback);
                    break;
                case Type.reward1: //视频
                    // Video grants its reward when the Java side reports onADComplete, which the
                    // callback maps to 结束. Closing early raises only 关闭.
                    callback.Add(EventType.结束, () => { callback.Run(EventType.发放奖励); });
                    ShowVideo(callback);
                    break;
                case Type.reward2: // 积分
                    break;
                case Type.reward3: // 弹窗插屏
                    // The pop-up interstitial grants its reward on 关闭, so closing it is what pays
                    // out.
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowInsert(callback);
                    break;
            }
        }

        public override void RemoveAD(Param param, Type type) {
            switch (type) {
                case Type.banner:
                    RemoveBanner();
                    break;
            }
        }

        private bool BannerReady() {
            return jo.Call<bool>("isBannerReady");
        }

        private bool InsertReady() {
            return jo.Call<bool>("isInsertReady");
        }

        private void RemoveBanner() {
            jo.Call("closeBanner");
        }

        private void ShowBanner(CallbackInfo cbi) {
            jo.Call("showBanner");
            // Exposure is raised locally straight after the show request, not from a Java report.
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        private void ShowInsert(CallbackInfo cbi) {
            // Stored before the show call so that reports arriving during the show find it.
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        private void ShowSplash(CallbackInfo cbi) {
        }

        private void ShowVideo(CallbackInfo cbi) {
            videoCallback = cbi;
            jo.Call("showIncent");
            // Video exposure is raised here because the Incent branch of the callback has no
            // onADExposure case.
            if (videoCallback != null) videoCallback.Run(EventType.曝光);
        }

        private bool SplashReady() {
            return false;
        }

        private bool VideoReady() {
            return jo.Call<bool>("isIncentReady");
        }
    }
}

/*
 * Connects ad requests to a Java ad object on Android that has banner, interstitial and video
 * units. Elsewhere the object stays null and ADReady reports nothing ready. ShowAD stores a clone
 * of the caller's callbacks in the field for its ad kind and asks the Java side to show.
 * TJShenQiAd_OnCallback then turns the text reports into EventType events on that stored clone.
 * Video pays its reward on completion and the pop-up interstitial on close. Banner and video
 * exposure are raised locally as soon as the show is requested.
 */
using System;
using VELMENEX.DevKit;
using static TJAds;
using Type = TJAds.Type;
using UnityEngine;

namespace VELMENEX.SDK.TJShenQiAd {
    public class Manager : Api {
        public string BannerKey;
        public string InsertKey;
        public string SplashKey;
        public string VideoKey;
        /// <summary>
        /// Only OnInit on Android assigns this; the helpers below call it without checking.
        /// </summary>
        private AndroidJavaObject jo;

        public override void OnInit() {
            var platform = Application.platform;
            if (platform == RuntimePlatform.Android) {
                jo = new AndroidJavaObject("com.meizu.ads.Main");
                jo.Call("setCallBack", "TJDK", "TJShenQiAd_OnCallback");
                jo.Call("initBanner", BannerKey, 0, 0);
                jo.Call("initInsert", InsertKey);
                jo.Call("initVideo", VideoKey);
            }
        }

        private void Start() {
            this.DoInit();
        }

        /// <summary>
        /// These hold the latest show's callbacks for each kind. A new show overwrites them, so
        /// late reports from an earlier ad reach the newer caller.
        /// </summary>
        private CallbackInfo insertCallback;
        private CallbackInfo videoCallback;

        public void TJShenQiAd_OnCallback(string str) {
            Debug.Log("TJShenQiAd_OnCallback = " + str);
            // Drops any text up to the first '=', so "a=Incent|onADComplete" becomes
            // "Incent|onADComplete". A message with no '=' or ending in '=' keeps its full text.
            int index = str.IndexOf('=') + 1;
            if (index > 0 && index < str.Length)
                str = str.Substring(index);
            string[] arr = str.Split('|');
            switch (arr[0]) {
                // All banner reports are ignored, so banner callbacks only ever see the exposure
                // that ShowBanner raises itself.
                case "Banner":
                    switch (arr[1]) {
                        case "onADReceive":
                        case "onNoAD":
                        case "onADExposure":
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            break;
                    }
                    break;
                case "Insert":
                    switch (arr[1]) {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (insertCallback != null) insertCallback.Run(EventType.没有广告);
                            break;
                        case "onADOpened":
                            break;
                        case "onADExposure":
                            if (insertCallback != null) insertCallback.Run(EventType.曝光);
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (insertCallback != null) insertCallback.Run(EventType.关闭);
                            break;
                    }
                    break;
                // Video reports arrive under the kind name Incent, even though the Java calls
                // below use Video.
                case "Incent":
                    switch (arr[1]) {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (videoCallback != null) videoCallback.Run(EventType.没有广告);
                            break;
                        case "onADOpened":
                            break;
                        case "onADExposure":
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (videoCallback != null) videoCallback.Run(EventType.关闭);
                            break;
                        // Completion becomes 结束, which the handler added in ShowAD turns into
                        // 发放奖励.
                        case "onADComplete":
                            if (videoCallback != null) videoCallback.Run(EventType.结束);
                            break;
                    }
                    break;
            }
        }

        public override bool ADReady(Param param, Type type) {
            if (jo == null) return false;
            switch (type) {
                case Type.banner: //横幅
                    // Banner is reported ready whenever jo exists, without asking the Java side.
                    return true;
                case Type.normal: //插屏
                    return InsertReady();
                case Type.reward1: //视频
                    return VideoReady();
                case Type.reward2: // 积分
                    return false;
                case Type.reward3: // 弹窗+插屏
                    return InsertReady();
            }

            return false;
        }

        public override void ShowAD(Param param, Type type) {
            // Additions go onto the clone, leaving param.cbi without the reward handlers.
            var callback = param.cbi.Clone();
            switch (type) {
                case Type.banner: //横幅
                    ShowBanner(callback);
                    break;
                case Type.normal: //插屏
                    ShowInsert(callback);
                    break;
                case Type.reward1: //视频
                    callback.Add(EventType.结束, () => { callback.Run(EventType.发放奖励); });
                    ShowVideo(callback);
                    break;
                case Type.reward3: // 弹窗+插屏
                    // The reward fires on 关闭, so closing the pop-up interstitial is what earns it.
                    callback.Add(EventType.关闭, () => { callback.Run(EventType.发放奖励); });
                    ShowInsert(callback);
                    break;
                case Type.reward2: // 积分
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

        private bool InsertReady() {
            return jo.Call<bool>("isInsertReady");
        }

        private void RemoveBanner() {
            jo.Call("closeBanner");
        }

        private void ShowBanner(CallbackInfo cbi) {
            jo.Call("showBanner");
            // Exposure is raised right after the show request instead of waiting for a report.
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        private void ShowInsert(CallbackInfo cbi) {
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        private void ShowVideo(CallbackInfo cbi) {
            videoCallback = cbi;
            jo.Call("showVideo");
            // Video exposure also comes from here, since the Incent branch ignores onADExposure.
            if (videoCallback != null) videoCallback.Run(EventType.曝光);
        }

        private bool VideoReady() {
            return jo.Call<bool>("isVideoReady");
        }
    }
}

/*
 * Drives an Android ad object for banner, interstitial and video slots and maps its string
 * messages back onto the CallbackInfo objects from ShowAD. On Android, OnInit builds the Java
 * object, registers TJ4399AD_OnCallback by name and initialises each slot with its key. ShowInsert
 * and ShowVideo store their CallbackInfo and run 曝光 themselves right after asking Java to show.
 * That is why the handler ignores Java's exposure messages for those two kinds. The video reward
 * is granted by a 结束 handler that ShowAD adds and onADComplete triggers.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJ4399AD
{
    public class Manager : TJAds.Api
    {
        /// <summary>
        /// AppId and the slot keys are read only by OnInit, so they must be set before it runs.
        /// </summary>
        [Header("AppId")]
        public string AppId;

        [Header("BannerPosId[接口唯一标识符]")]
        public string BannerKey;

        [Header("InsertPosId[接口唯一标识符]")]
        public string InsertKey;

        [Header("CodeIdIdCode[接口唯一标识符]")]
        public string VideoKey;

        [Header("CodeIdIdCode[接口唯一标识符]")]
        public string SplashKey;

        /// <summary>
        /// Created only on Android. It stays null elsewhere, and ADReady checks for that before any
        /// Java call.
        /// </summary>
        AndroidJavaObject jo;

        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        /// <summary>
        /// Set by ShowInsert and ShowVideo. Each show replaces the previous one, so messages always
        /// go to the latest CallbackInfo of that kind.
        /// </summary>
        CallbackInfo videoCallback;

        #region 生命
        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo = new AndroidJavaObject("com.m4399.ads.Main");
                jo.Call("setCallBack", "TJDK", "TJ4399AD_OnCallback");
                jo.Call("init", AppId);
                // The banner slot gets its key plus two int arguments of 0, passed through as
                // given.
                jo.Call("initBanner", BannerKey, 0, 0);
                jo.Call("initInsert", InsertKey);
                jo.Call("initVideo", VideoKey);
            }
        }
        #endregion

        #region 调试
        void Start()
        {
            DoInit();
        }
        #endregion

        #region 回调
        /// <summary>
        /// Parses strings such as 'Insert|onADClosed' into ['Insert', 'onADClosed'], which runs 关闭
        /// on insertCallback. Any text up to the first '=' is stripped first. Events for a null
        /// field, or for unknown kinds or events, do nothing.
        /// </summary>
        public void TJ4399AD_OnCallback(string str)
        {
            UnityEngine.Debug.Log("TJ4399AD_OnCallback = " + str);

            // No '=' gives index 0, and a trailing '=' gives index equal to Length. Both keep the
            // whole string.
            int index = str.IndexOf("=") + 1;
            if (index > 0 && index < str.Length)
            {
                str = str.Substring(index);
            }
            string[] keys = str.Split('|');

            switch (keys[0])
            {

                case "Banner":
                    {
                        switch (keys[1])
                        {
                            case "onADReceive":
                                {
                                    break;
                                }
                            case "onNoAD":
                                {
                                    if (bannerCallback != null)
                                    {
                                        bannerCallback.Run(global::VELMENEX.DevKit.EventType.没有广告);
                                    }

                                    break;
                                }
                            case "onADExposure"://曝光
                                {
                                    if (bannerCallback != null)
                                    {
                                        bannerCallback.Run(global::VELMENEX.DevKit.EventType.曝光);
                                    }

                                    break;
                                }
                        }

                        break;
                    }
                case "Insert":
                    {
                        switch (keys[1])
                        {
                            case "onADReceive":
                                {
                                    break;
                                }
                            case "onNoAD":
                                {
                                    if (insertCallback != null)
                                    {
                                        insertCallback.Run(global::VELMENEX.DevKit.EventType.没有广告);
                                    }

                                    break;
                                }
                            // Ignored because ShowInsert already runs 曝光 when it asks Java to
                            // show. Running it here too would raise it twice per ad.
                            case "onADExposure":
                                {
                                    break;
                                }
                            case "onADClosed":
                                {
                                    if (insertCallback != null)
                                    {
                                        insertCallback.Run(global::VELMENEX.DevKit.EventType.关闭);
                                    }

                                    break;
                                }
                        }

                        break;
                    }
                case "Incent":
                    {
                        switch (keys[1])
                        {
                            // Ignored for the same reason: ShowVideo runs 曝光 itself.
                            case "onADExposure":
                                {
                                    break;
                                }
                            case "onADClicked":
                                {
                                    break;
                                }
                            case "onADClosed":
                                {
                                    if (videoCallback != null)
                                    {
                                        videoCallback.Run(global::VELMENEX.DevKit.EventType.关闭);
                                    }
                                    break;
                                }
                            case "onADComplete":
                                {
                                    if (videoCallback != null)
                                    {
                                        // 结束 runs before 关闭, so the reward handler from ShowAD
                                        // fires first. Afterwards the 关闭 entry of this object is
                                        // Set to null.
                                        videoCallback.Run(global::VELMENEX.DevKit.EventType.结束);
                                        videoCallback.Run(global::VELMENEX.DevKit.EventType.关闭);
                                        videoCallback.Set(global::VELMENEX.DevKit.EventType.关闭, null);
                                    }
                                    break;
                                }
                            case "onNoAD":
                                {
                                    if (videoCallback != null)
                                    {
                                        videoCallback.Run(global::VELMENEX.DevKit.EventType.没有广告);
                                    }

                                    break;
                                }
                        }

                        break;
                    }
            }
        }
        #endregion


        #region 接口
        /// <summary>
        /// normal and reward1 query Java. banner goes through BannerReady, which always returns
        /// false. reward2 and reward3 are always not ready.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            if (jo == null) return false;
            switch (type)
            {
                case TJAds.Type.banner:
                    {
                        return BannerReady();
                    }
                case TJAds.Type.normal:
                    {
                        return InsertReady();
                    }
                case TJAds.Type.reward1:
                    {
                        return VideoReady();
                    }
                case TJAds.Type.reward2:
                    {
                        return false;
                    }
                case TJAds.Type.reward3:
                    {
                        return false;
                    }
            }

            return false;
        }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            // Handlers are added to the result of Clone rather than to param.cbi, and that result
            // is what gets stored and run.
            var callback = param.cbi.Clone();

            // Only banner, normal and reward1 have cases. reward2 and reward3 show nothing,
            // consistent with ADReady reporting them not ready.
            switch (type)
            {
                case TJAds.Type.banner:
                    {
                        ShowBanner(callback);

                        break;
                    }

                case TJAds.Type.normal:
                    {
                        ShowInsert(callback);

                        break;
                    }

                case TJAds.Type.reward1:
                    {
                        // The reward is tied to 结束, which only Incent onADComplete runs. A video
                        // closed early runs only 关闭 and grants nothing.
                        callback.Add(global::VELMENEX.DevKit.EventType.结束, delegate
                        {
                            callback.Run(global::VELMENEX.DevKit.EventType.发放奖励);
                        });

                        ShowVideo(callback);

                        break;
                    }
            }
        }

        public override void RemoveAD(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {
                case TJAds.Type.banner:
                    {
                        RemoveBanner();

                        break;
                    }
            }
        }
        #endregion

        #region 广告私有

        private bool BannerReady()
        {
            return false;
        }

        private bool InsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        private void RemoveBanner()
        {

        }

        private void ShowBanner(CallbackInfo cbi)
        {

        }

        /// <summary>
        /// insertCallback is set before showInsert so that Java messages find it. 曝光 is then run
        /// straight after the call returns, not in response to a Java message.
        /// </summary>
        private void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("showInsert");

            if (insertCallback != null)
            {
                insertCallback.Run(global::VELMENEX.DevKit.EventType.曝光);
            }
        }

        /// <summary>
        /// Same pattern as ShowInsert: store, show, then run 曝光 directly.
        /// </summary>
        private void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("showVideo");

            if (videoCallback != null)
            {
                videoCallback.Run(global::VELMENEX.DevKit.EventType.曝光);
            }
        }

        /// <summary>
        /// Readiness uses the same video naming as initVideo and showVideo in this class.
        /// </summary>
        private bool VideoReady()
        {
            return jo.Call<bool>("isVideoReady");
        }
        #endregion
    }
}

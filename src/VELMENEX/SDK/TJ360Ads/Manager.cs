/*
 * Connects the game's ad requests to an Android Java ad object and turns its string messages back
 * into EventType runs. On Android, OnInit creates the Java object, registers the callback target
 * and initialises the app, interstitial and incentive slots. On other platforms jo stays null and
 * ADReady answers false. ShowAD stores a CallbackInfo in the field for its ad kind and asks Java
 * to show the ad. TJ360Ads_OnCallback later parses each message and runs the matching event on
 * that stored CallbackInfo, and rewards come from handlers ShowAD attaches before showing.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJ360Ads
{
    public class Manager : TJAds.Api
    {
        /// <summary>
        /// These keys are read only in OnInit. Changing them after initialisation has no effect on
        /// the Java object that was already set up.
        /// </summary>
        public string appID;
        public string InsertKey;
        public string VideoKey;

        /// <summary>
        /// Java-side ad object. It is created only in OnInit on Android and is null everywhere
        /// else, which the jo == null guard in ADReady relies on.
        /// </summary>
        AndroidJavaObject jo;

        CallbackInfo bannerCallback;
        /// <summary>
        /// Set by ShowInsert and ShowVideo. Each new show overwrites its field, so later messages
        /// for that kind reach only the most recent show, and nothing here clears the field when an
        /// ad ends.
        /// </summary>
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;

        #region 生命
        public override void OnInit()
        {
            // All Java work is skipped off Android, leaving jo null.
            if (Application.platform == RuntimePlatform.Android)
            {
                jo = new AndroidJavaObject("com.qihoo.ads.Main");
                // The receiver and handler names travel as plain strings. Renaming
                // TJ360Ads_OnCallback would silently break the link that is registered here.
                jo.Call("setCallBack", "TJDK", "TJ360Ads_OnCallback");
                jo.Call("init", appID);
                jo.Call("initInsert", InsertKey);
                jo.Call("initIncent", VideoKey);
            }
        }
        #endregion

        #region 调试
        /// <summary>
        /// Unity calls Start once before the component's first frame. Initialisation is routed
        /// through the inherited DoInit rather than by calling OnInit directly.
        /// </summary>
        void Start()
        {
            DoInit();
        }
        #endregion

        #region 回调
        /// <summary>
        /// Handles strings such as 'x=Incent|onADComplete'. Everything through the first '=' is
        /// dropped and the rest is split on '|', giving ['Incent', 'onADComplete']. The first part
        /// selects the stored CallbackInfo (Banner, Insert or Incent) and the second selects the
        /// EventType to run. Unknown kinds, unknown events and events whose field is still null do
        /// nothing.
        /// </summary>
        public void TJ360Ads_OnCallback(string str)
        {
            UnityEngine.Debug.Log("TJ360Ads_OnCallback = " + str);

            // With no '=', IndexOf gives -1, so index is 0 and the whole string is kept. An '=' as
            // the last character makes index equal Length, which also keeps the whole string
            // instead of cutting it to empty.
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
                            // A received but not yet shown ad raises no event.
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
                            case "onADExposure":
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
                            case "onADExposure":
                                {
                                    if (insertCallback != null)
                                    {
                                        insertCallback.Run(global::VELMENEX.DevKit.EventType.曝光);
                                    }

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
                            case "onADExposure":
                                {
                                    if (videoCallback != null)
                                    {
                                        videoCallback.Run(global::VELMENEX.DevKit.EventType.曝光);
                                    }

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
                                        // Order matters here. 结束 runs first and fires the 发放奖励
                                        // handler that ShowAD attached for reward1; only then does
                                        // 关闭 run. Afterwards the 关闭 entry on this same object is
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
        /// Maps each ad type to a Java readiness query. normal and reward3 share the interstitial
        /// slot, reward1 uses the incentive slot, and banner and reward2 always report not ready.
        /// The jo check comes first, so no Java call is attempted off Android.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            if (jo == null)
            {
                return false;
            }

            switch (type)
            {
                case TJAds.Type.banner:
                    {
                        return false;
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
                        return InsertReady();
                    }
            }

            return false;
        }

        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            // Handlers are added to the object returned by Clone, not to param.cbi. That clone is
            // what gets stored and later run by the callback handler.
            var callback = param.cbi.Clone();

            // banner goes to ShowBanner, and reward2 matches no case, so ShowAD shows nothing for
            // reward2, in line with ADReady reporting it not ready.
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
                        // For reward1 the reward hangs on 结束, which the handler runs only for
                        // Incent onADComplete. A video closed without completing runs 关闭 but no
                        // 发放奖励.
                        callback.Add(global::VELMENEX.DevKit.EventType.结束, delegate
                        {
                            callback.Run(global::VELMENEX.DevKit.EventType.发放奖励);
                        });

                        ShowVideo(callback);

                        break;
                    }

                case TJAds.Type.reward3:
                    {
                        // For reward3 an interstitial counts as rewarded once it is closed. Insert
                        // onADClosed runs 关闭, which runs this 发放奖励 on the same clone.
                        callback.Add(global::VELMENEX.DevKit.EventType.关闭, delegate
                        {
                            callback.Run(global::VELMENEX.DevKit.EventType.发放奖励);
                        });

                        ShowInsert(callback);

                        break;
                    }
            }
        }

        /// <summary>
        /// Only banner has a removal path; every other type falls through the switch with no
        /// effect.
        /// </summary>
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
        /// The field is set before showInsert, so a message arriving during or right after the call
        /// already finds insertCallback.
        /// </summary>
        private void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        private void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("showIncent");
        }

        /// <summary>
        /// Readiness is asked of the Java object each time; nothing is cached on this side.
        /// </summary>
        private bool VideoReady()
        {
            return jo.Call<bool>("isIncentReady");
        }
        #endregion
    }
}

/*
 * Adapts a Java-side ad object with banner, insert, video and splash ads to AdsBase. Init sets the
 * object up by key position, and hasSplash records that the video init failed; in that case a
 * splash is initialised instead and IsIncentReady reports true at once. Show methods store the
 * caller's callback before the Java call, and OnADCallBack resolves it from '|'-separated
 * messages. Both Incent and Splash events feed incentCallBack, and a missing video or splash falls
 * back to other ad types through TJSDKBase.Instance.
 */
using System;

using UnityEngine;

using BelviNia;
using BelviNia.EvviTec.Ads;

namespace BelviNia.EvviTec.Ads
{
    public class M4399Ads : AdsBase
    {
        #region 权限接口与初始化

        /// <summary>
        /// Key layout: key[0] is the required init key, and without it Init logs an error and
        /// returns early. key[1] is the banner, key[2] the insert, key[3] the video and key[4] the
        /// splash. A new Java object is created on each call.
        /// </summary>
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.m4399.ads.Main");

            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
            else { TJLogError("初始化错误"); return; }

            if (key.Length > 1 && key[1] != null)
            {
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length > 2 && key[2] != null)
            {
                jo.Call("initInsert", key[2]);
            }
            // hasSplash is set only when the initVideo call throws. The exception is caught here,
            // and the splash ad keyed by key[4] is set up instead. When initVideo succeeds and
            // hasSplash is still false, key[4] is ignored.
            if (key.Length > 3 && key[3] != null)
            {
                try
                {
                    jo.Call("initVideo", key[3]);
                }
                catch (System.Exception)
                {
                    hasSplash = true;
                }
            }
            if (hasSplash)
            {
                if (key.Length > 4 && key[4] != null)
                {
                    jo.Call("initSplash", key[4]);
                }
            }
        }
        #endregion

        #region Banner
        public override void ShowBanner(System.Action<bool> ac)
        {
            TJLog("展示Banner广告");
            bannerCallBack = ac;
            jo.Call("showBanner");
        }

        public override void CloseBanner()
        {
            TJLog("关闭Banner广告");
            jo.Call("closeBanner");
        }
        #endregion

        #region  Insert
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        #endregion

        #region Video (视频广告)
        /// <summary>
        /// Always calls the Java showVideo. The stored incentCallBack can be resolved by either
        /// Incent or Splash events in OnADCallBack.
        /// </summary>
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励视频广告");
            incentCallBack = ac;
            jo.Call("showVideo");
        }

        #endregion

        #region 状态检测
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            if (jo.Call<bool>("isBannerReady"))
            {
                TJLog("Banner加载好啦");
                return true;
            }
            TJLog("Banner没加载好");
            return false;
        }
        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            if (jo.Call<bool>("isInsertReady"))
            {
                TJLog("插屏加载好啦");
                return true;
            }
            TJLog("插屏没加载好");
            return false;
        }
        /// <summary>
        /// When hasSplash is true, this returns true at once, without querying video readiness or
        /// writing the result logs; otherwise Java's isVideoReady decides.
        /// </summary>
        public override bool IsIncentReady()
        {
            TJLog("检测激励状态");
            if (hasSplash)
            {
                return true;
            }
            if (jo.Call<bool>("isVideoReady"))
            {
                TJLog("激励视频加载好啦");
                return true;
            }
            TJLog("激励视频没加载好");
            return false;
        }
        #endregion

        #region  回调处理
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // array[0] selects the ad type and array[1] the event. No switch here has a default,
            // so unknown types and events are ignored without a log.
            var array = str.Split('|');
            switch (array[0])
            {
                #region 1 Banner
                case "Banner":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("接收到Banner广告");
                            break;
                        case "onNoAD":
                            TJLog("无Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(false);
                                bannerCallBack = null;
                            }
                            break;
                        // Banner success is reported at exposure and failure on no fill;
                        // onADReceive only logs.
                        case "onADExposure":
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                    }
                    break;
                #endregion
                #region 2 Insert
                case "Insert":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("已收到插屏广告");
                            break;
                        // This branch reads array[2], so insert no-fill messages are expected to
                        // carry a third field with the reason.
                        case "onNoAD":
                            TJLog("无插屏广告:" + array[2]);
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADExposure":
                            TJLog("曝光插屏广告");
                            break;
                        // Insert success is reported only when the ad closes.
                        case "onADClosed":
                            TJLog("关闭插屏广告");
                            if (insertCallBack != null)
                            {
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                    }
                    break;
                #endregion
                #region 3 Incent (视频广告)
                case "Incent":
                    switch (array[1])
                    {
                        case "onADExposure":
                            TJLog("曝光开屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击开屏广告");
                            break;
                        // Both onADClosed and onADComplete report true, and whichever comes first
                        // resolves the callback and clears it. The second one then finds null and
                        // does nothing, so a close reports true whether or not completion came
                        // first.
                        case "onADClosed":
                            TJLog("关闭开屏广告");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onADComplete":
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        // With no video fill, the callback goes to a splash ad if
                        // TJSDKBase.Instance reports one ready, otherwise to an insert ad,
                        // otherwise it gets false. incentCallBack is cleared on every path.
                        case "onNoAD":
                            if (incentCallBack != null)
                            {
                                var temp = incentCallBack;
                                if (TJSDKBase.Instance.IsSplashReady())
                                {
                                    TJSDKBase.Instance.ShowSplash(temp);
                                }
                                else if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(temp);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                incentCallBack = null;
                            }
                            break;
                    }
                    break;
                #endregion
                #region Splash
                // Splash events share incentCallBack with the Incent events. A splash with no fill
                // falls back only to an insert ad, not to another splash.
                case "Splash":
                    switch (array[1])
                    {
                        case "onADExposure":
                            TJLog("曝光开屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击开屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭开屏广告");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            if (incentCallBack != null)
                            {
                                var temp = incentCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(temp);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                incentCallBack = null;
                            }
                            break;
                    }
                    break;
                #endregion
            }
        }
        #endregion
    }
}

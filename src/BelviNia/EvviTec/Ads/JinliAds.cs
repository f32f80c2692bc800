/*
 * Adapts another Java-side ad object to AdsBase, covering banner, insert and splash ads with no
 * ad-location gating. Init builds the Java object and sets up each ad type whose key is present.
 * Show methods store the caller's callback and call Java. OnADCallBack splits the incoming
 * '|'-separated message, calls the stored callback with the outcome and clears it. The incent slot
 * is served by the splash ad, and its readiness is simply whether a splash key was given.
 */
using BelviNia.EvviTec.Ads;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class JinliAds : AdsBase
    {
        /// <summary>
        /// Key layout: key[0] is the banner id, key[1] the insert id and key[2] the splash id, with
        /// no shared first key. A new Java object is created on every call, and no callback target
        /// is registered here.
        /// </summary>
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.jinli.ads.Main");

            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("initBanner", key[0], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length > 1 && key[1] != null)
            {
                jo.Call("initInsert", key[1]);
            }
            if (key.Length > 2 && key[2] != null)
            {
                jo.Call("initSplash", key[2]);
                // hasSplash is the only readiness signal for the incent slot; IsIncentReady
                // returns it without asking Java.
                hasSplash = true;
            }
        }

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

        #region Insert
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }
        #endregion

        #region  Incent (开屏接口)
        /// <summary>
        /// The incent request is served by the Java splash ad, and its Splash events in
        /// OnADCallBack resolve incentCallBack.
        /// </summary>
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            incentCallBack = ac;
            jo.Call("showSplash");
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
        /// True once Init has seen a splash key, whether or not a splash has actually loaded.
        /// </summary>
        public override bool IsIncentReady()
        {
            TJLog("检测激励开屏状态");
            var result = hasSplash;
            TJLog(result ? "激励开屏已加载" : "激励开屏没加载好");
            return result;
        }
        #endregion

        #region CallBack
        /// <summary>
        /// 回调处理
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // array[0] selects the ad type and array[1] the event. No switch here has a default,
            // so unknown types and unlisted events are ignored without a log.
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
                        // Banner success is reported at exposure and failure on no fill. Each
                        // callback fires once and is then cleared.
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
                        // carry a third '|' field with the reason.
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
                #region 3 Splash (开屏广告)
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
                        // With no splash fill, the caller's callback goes to an insert ad if
                        // TJSDKBase.Instance reports one ready, so the result comes from that
                        // insert; otherwise the callback gets false. Clearing incentCallBack
                        // afterwards stops a later Splash event from calling it again.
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

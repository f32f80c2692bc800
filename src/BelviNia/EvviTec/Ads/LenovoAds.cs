/*
 * Adapts a Java-side ad object for banner, insert and incent video ads. Init builds the object
 * once, registers the callback target and sets up each ad type by key position, and Show methods
 * store the caller's callback and call Java. OnADCallBack parses '|'-separated messages and
 * resolves the callbacks; the video result is collected in isSuccess between the completion and
 * close events. The incent readiness check also accepts a ready insert ad, and a video with no
 * fill falls back to a splash or insert ad through TJSDKBase.Instance.
 */
using UnityEngine;
using System;

using BelviNia.EvviTec.Ads;

#region   LenoveAds
namespace BelviNia.EvviTec.Ads
{
    public class LenovoAds : AdsBase
    {
        /// <summary>
        /// Set by onADComplete and read at onADClosed, so a video closed without completing reports
        /// false. It is reset after every close so the next video starts from false. Example:
        /// complete then close gives true; close alone gives false.
        /// </summary>
        bool isSuccess;
        public override void Init(params string[] key)
        {
            // Object creation, callback registration and the argument-less init run only on the
            // first call; later calls repeat just the per-type setup.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.lenovo.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
                jo.Call("init");
            }
            // Keys are chosen by position only: key[0] banner, key[1] insert, key[2] incent. Only
            // the array length is tested, and entries are passed to Java as given, null included.
            if (key.Length > 0)
            {
                jo.Call("initBanner", key[0], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length > 1)
            {
                jo.Call("initInsert", key[1]);
            }
            if (key.Length > 2)
            {
                jo.Call("initIncent", key[2]);
            }
        }

        #region Banner
        public override void ShowBanner(System.Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            bannerCallBack = ac;
            jo.Call("showBanner");
        }

        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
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

        #region  Incent(开屏广告)
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示开屏广告");
            incentCallBack = ac;
            jo.Call("showIncent");            
        }
        #endregion

        #region 状态检测
        /// <summary>
        /// Always reports true, without asking Java.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            var result = true;
            TJLog(result ? "Banner加载好啦" : "Banner没加载好");
            return result;
        }
        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            var result = jo.Call<bool>("isInsertReady");
            TJLog(result ? "插屏加载好啦" : "插屏没加载好");
            return result;
        }
        /// <summary>
        /// True if Java reports the video ready or, failing that, if an insert ad is ready. Because
        /// || short-circuits, IsInsertReady and its log lines run only when the video is not ready.
        /// </summary>
        public override bool IsIncentReady()
        {
            var result = jo.Call<bool>("isIncentReady") || IsInsertReady();
            
            TJLog(result ? "激励视频加载好啦" : "激励视频没加载好");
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
            // array[0] selects the ad type and array[1] the event. Unknown types are ignored,
            // while unknown events within a known type are logged by the default case.
            var array = str.Split('|');
            switch (array[0])
            {
                #region 1 Banner
                case "Banner":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("收到Banner广告");
                            break;
                        case "onNoAD":
                            TJLog("无Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(false);
                                bannerCallBack = null;
                            }
                            break;
                        // Banner success is reported at exposure, and onNoAD reports false.
                        case "onADExposure":
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                        case "onADClicked":
                            TJLog("点击Banner广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭Banner广告");
                            break;
                        default:
                            TJLog("其它Banner回调：" + array[1]);
                            break;
                    }
                    break;
                #endregion
                #region 2 Insert
                case "Insert":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告");
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog("打开插屏广告");
                            break;
                        case "onADExposure":
                            TJLog("曝光插屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击插屏广告");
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
                        default:
                            TJLog("其它插屏回调：" + array[1]);
                            break;
                    }
                    break;
                #endregion
                #region 3 Incent (视频广告)
                case "Incent":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励视频");
                            break;
                        // With no video fill, the callback goes to a splash ad if
                        // TJSDKBase.Instance reports one ready, otherwise to an insert ad,
                        // otherwise it is called with false. incentCallBack is cleared on every
                        // path so later Incent events cannot reuse it.
                        case "onNoAD":
                            TJLog("无激励视频");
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
                                else {
                                    incentCallBack(false);
                                    incentCallBack = null;
                                }
                                incentCallBack = null;
                            }
                            break;
                        // Completion alone does not call back; it only marks isSuccess for the
                        // close event.
                        case "onADComplete":
                        TJLog("激励视频完成");
                            isSuccess = true;
                            break;
                        case "onADClicked":
                            TJLog("点击激励视频");
                            break;
                        case "onADClosed":
                            TJLog("关闭激励视频");
                            if (incentCallBack != null)
                            {
                                incentCallBack(isSuccess);
                                incentCallBack = null;
                            }
                            isSuccess = false;
                            break;
                        default:
                            TJLog("其它激励视频回调：" + array[1]);
                            break;
                    }
                    break;
                #endregion
            }
		}
        #endregion
    }
}
#endregion

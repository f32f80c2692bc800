/*
 * Wraps a Java-side ad object for banner, insert, incent insert, splash, native and awake ads, and
 * gates every show, close and ready call on the ad-location state reported by TJSDKBase.Instance.
 * Init stores the keys and builds the Java object only when the state is AppStore or Open. Until
 * then it either retries once per second or waits for CheckState to run it later. Each Show method
 * stores the caller's callback in a per-type field before calling Java. OnADCallBack later parses
 * the '|'-separated message it receives, calls the matching callback with true or false and clears
 * it. A splash with no fill falls back to an insert ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using BelviNia;
using BelviNia.EvviTec.Ads;

#region   GdtAds
namespace BelviNia.EvviTec.Ads
{
    public class GdtAds : AdsBase
    {
        /// <summary>
        /// Key layout: key[0] is required and is passed as the first argument to every Java init
        /// call. key[1], key[2] and key[3] set up banner, insert and splash when they are present
        /// and non-null. Example: keys {a, null, c} call init(a), skip the banner, call
        /// initInsert(a, c), and skip the splash because the length is 3.
        /// </summary>
        public override void Init(params string[] key)
        {
            mKey = key;
            // While the state is not ready, Init stops here. Only UnInit schedules a retry. After
            // Close, Init runs again only if a later CheckState call finds the state AppStore or
            // Open. hasInit is set first so that this check does not run Init a second time.
            hasInit = true;
            if (!CheckState())
            {
                hasInit = false;
                if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
                {
                    TJSDKBase.Instance.StartCoroutine(WaitForCheck());
                }
                return;
            }
            // The Java object is built and given its callback target on the first call that
            // reaches this point. A later Init, from WaitForCheck or CheckState, reuses it and
            // only repeats the init calls below.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.gdt.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }
            // Without key[0], Init logs an error and returns before any banner, insert or splash
            // setup, so jo exists but its init call is never made.
            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
            else { TJLogError("初始化错误"); return; }
            if (key.Length > 1 && key[1] != null)
            {
                // bannerPos and bannerWidth are cast to int before being passed to Java.
                jo.Call("initBanner", key[0], key[1], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length > 2 && key[2] != null)
            {
                jo.Call("initInsert", key[0], key[2]);
            }
            if (key.Length > 3 && key[3] != null)
            {
                jo.Call("initSplash", key[0], key[3]);
            }
        }

        /// <summary>
        /// Waits one second only while the state is still UnInit, then calls Init again. If the
        /// state is still UnInit, Init starts another WaitForCheck, so the check repeats every
        /// second until the state leaves UnInit. If the state has already changed when the
        /// coroutine starts, Init runs at once.
        /// </summary>
        IEnumerator WaitForCheck()
        {
            if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
            {
                yield return new WaitForSeconds(1);
            }
            Init(mKey);
        }

        /// <summary>
        /// Returns true only for AppStore or Open. UnInit, Close and any other state give false,
        /// which makes the show and close calls do nothing and the ready checks report false. The
        /// first true result outside Init also runs Init with the stored keys, and hasInit keeps
        /// that from happening again.
        /// </summary>
        bool CheckState()
        {
            if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.AppStore || TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                // Worked case: ShowBanner is called before Init has succeeded and finds the state
                // Open with hasInit false. It sets hasInit and runs Init(mKey). Inside Init,
                // CheckState skips this branch because hasInit is already true, so there is no
                // recursion. ShowBanner then continues with the jo that Init created.
                if (!hasInit)
                {
                    hasInit = true;
                    Init(mKey);
                }
                return true;
            }
            else if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
            {
                TJLog("AdLoc UnInit");
                return false;
            }
            else if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Close)
            {
                TJLog("AdLoc Close");
                return false;
            }
            return false;
        }

        #region  Banner
        /// <summary>
        /// The callback is stored before the Java call so that a later Banner event can find it.
        /// OnADCallBack reports true on exposure and false on no fill. A second ShowBanner before
        /// either event replaces the earlier callback, which is then never called.
        /// </summary>
        public override void ShowBanner(System.Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            if (!CheckState())return;
            bannerCallBack = ac;
            jo.Call("showBanner");
        }
        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
            if (!CheckState())return;
            jo.Call("closeBanner");
        }
        #endregion

        #region  Insert
        /// <summary>
        /// Insert success is reported only when the ad closes, not when it opens or is exposed. A
        /// no-fill event reports false.
        /// </summary>
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("展示插屏广告");
            if (!CheckState())return;
            insertCallBack = ac;
            jo.Call("showInsert");
        }
        #endregion

        #region  IncentInsert
        public override void ShowIncentInsert(System.Action<bool> ac)
        {
            TJLog("展示激励插屏广告");
            if (!CheckState())return;
            incentInsertCallBack = ac;
            jo.Call("showIncentInsert");
        }
        #endregion

        #region  Incent (激励开屏)
        /// <summary>
        /// ShowIncent and ShowSplash both call the Java showSplash and share incentCallBack. The
        /// Splash events in OnADCallBack therefore resolve whichever of the two was called last.
        /// </summary>
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            if (!CheckState())return;
            incentCallBack = ac;
            jo.Call("showSplash");
        }

        public override void ShowSplash(System.Action<bool> ac)
        {
            TJLog("展示开屏广告");
            if (!CheckState())return;
            incentCallBack = ac;
            jo.Call("showSplash");
        }
        #endregion

        #region  Native
        /// <summary>
        /// Native success is reported on onADOpened. onNoAD and onADError both report false.
        /// </summary>
        public override void ShowNative(System.Action<bool> ac)
        {
            TJLog("展示原生广告");
            if (!CheckState())return;
            nativeCallBack = ac;
            jo.Call("showNative");
        }
        #endregion

        #region  Awake
        /// <summary>
        /// Unlike the other show methods, this one keeps no callback, and OnADCallBack has no case
        /// for awake events.
        /// </summary>
        public override void ShowAwake(System.Action<bool> ac)
        {
            TJLog("展示唤醒广告");
            if (!CheckState())return;
            jo.Call("showAwake");
        }
        #endregion

        public override void CloseNative()
        {
            TJLog("关闭原生广告");
            if (!CheckState())return;
            jo.Call("closeNative");
        }

        /// <summary>
        /// Only the ad-location state is checked, and Java is not asked whether a banner has
        /// loaded. True here means only that the state allows ads.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            var result = CheckState();
            TJLog(result ? "Banner加载好啦" : "Banner没加载好");
            return result;
        }
        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            // CheckState comes first, so the Java readiness query is skipped entirely when the
            // state does not allow ads.
            if (!CheckState())return false;
            var result = jo.Call<bool>("isInsertReady");

            TJLog(result ? "插屏已加载" : "插屏没加载好");
            return result;
        }
        public override bool IsIncentInsertReady()
        {
            TJLog("检测激励插频状态");
            if (!CheckState())return false;
            var result = jo.Call<bool>("isIncentInsertReady");
            TJLog(result ? "激励插屏已加载" : "激励插屏没加载好");
            return result;
        }
        /// <summary>
        /// Needs hasSplash as well as an allowed state. Because &amp;&amp; short-circuits,
        /// CheckState and any lazy Init it would trigger do not run when hasSplash is false.
        /// </summary>
        public override bool IsIncentReady()
        {
            TJLog("检测激励开屏状态");
            var result = hasSplash && CheckState();
            TJLog(result ? "激励开屏已加载" : "激励开屏没加载好");
            return result;
        }

        /// <summary>
        /// RemoveAd skips CheckState and calls jo directly, whatever the ad-location state is.
        /// </summary>
        public override void RemoveAd()
        {
            TJLog("移除广告");
            jo.Call("removeAd");
        }
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Messages take the form 'Type|event' or 'Type|event|detail': array[0] selects the ad
            // type and array[1] the event. Each callback is called at most once per show and then
            // set to null, so repeated or later events for the same ad only log. An unknown type
            // matches no case and has no effect.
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
                        // Banner success is counted at exposure; onADReceive on its own only logs.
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
                #region 3 IncentInsert
                case "IncentInsert":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无激励插屏广告");
                            if (incentInsertCallBack != null)
                            {
                                incentInsertCallBack(false);
                                incentInsertCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog("打开激励插屏广告");
                            break;
                        case "onADExposure":
                            TJLog("曝光激励插屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击激励插屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭激励插屏广告");
                            if (incentInsertCallBack != null)
                            {
                                incentInsertCallBack(true);
                                incentInsertCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它激励插屏回调：" + array[1]);
                            break;
                    }
                    break;
                #endregion
                #region 4 Splash (激励开屏)
                case "Splash":
                    // This inner switch has no default, so Splash events not listed here,
                    // onADReceive among them, are ignored without a log.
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
                        // With no splash fill, the same callback is handed to an insert ad if
                        // TJSDKBase.Instance reports one ready, so the caller gets the insert's
                        // result instead of false. incentCallBack is cleared afterwards so that a
                        // later Splash event cannot call it as well. array[2] carries the detail
                        // that is logged.
                        case "onNoAD":
                            TJLog("无开屏广告：" + array[2]);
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
                #region 5 Native
                case "Native":
                    switch (array[1])
                    {
                        case "onADReceive":
                            TJLog("收到原生广告");
                            break;
                        case "onNoAD":
                            TJLog("无原生广告");
                            if (nativeCallBack != null)
                            {
                                nativeCallBack(false);
                                nativeCallBack = null;
                            }
                            break;
                        case "onADOpened":
                            TJLog("打开原生广告");
                            if (nativeCallBack != null)
                            {
                                nativeCallBack(true);
                                nativeCallBack = null;
                            }
                            break;
                        case "onADExposure":
                            TJLog("曝光原生广告");
                            break;
                        case "onADClicked":
                            TJLog("点击原生广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭原生广告");
                            break;
                        // An error is treated like no fill and reports false. array[2] holds the
                        // logged detail.
                        case "onADError":
                            TJLog("原生广告错误：" + array[2]);
                            if (nativeCallBack != null)
                            {
                                nativeCallBack(false);
                                nativeCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它原生回调：" + array[1]);
                            break;
                    }
                    break;
                #endregion
            }
		}
    }
}
#endregion

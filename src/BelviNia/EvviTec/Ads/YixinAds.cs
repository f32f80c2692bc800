/*
 * Wraps a Java ad object with banner, interstitial, rewarded and splash formats, gated by the
 * SDK-wide ad-location state. Init stores its keys and proceeds only when CheckState reports the
 * state as open; while the state is UnInit, it retries through a one-second coroutine, and every
 * readiness check can also start a pending Init. Show methods store the caller's callback and ask
 * Java to show; OnADCallBack answers it once from "Type|Event[|detail]" messages and clears it. A
 * missing rewarded ad falls back to splash, then interstitial; a missing splash falls back to
 * interstitial.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    using System.Collections;

    public class YixinAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            // mKey is kept so that WaitForCheck and CheckState can rerun Init later with the same
            // keys.
            mKey = key;
            // hasInit is set first so that the check does not run Init a second time.
            hasInit = true;
            if (!CheckState())
            {
                // Clearing hasInit lets a later CheckState, run from any Is*Ready check once the
                // state is open, start Init itself. A retry is scheduled only for UnInit, so with
                // Close the keys wait for such a check.
                hasInit = false;
                if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
                {
                    TJSDKBase.Instance.StartCoroutine(WaitForCheck());
                }
                return;
            }

            hasInit = true;
            if (jo == null)
            {
                // The Java object is built once; a later Init that reaches here reuses it and only
                // re-sends the init calls below.
                jo = new AndroidJavaObject("com.tjyx.dynamic.Main");
                jo.Call("initLoad");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }

            // key[0] must be non-null, and key[1] and key[2] are read as well, so the key list
            // needs at least three entries.
            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0], key[1], key[2]);
                // Banner position and width come from base-class fields, cast to int for the Java
                // call.
                jo.Call("initBanner", (int)bannerPos, (int)bannerWidth);
                jo.Call("initInsert");
                jo.Call("initIncent");
                hasSplash = true;
            }
            else
            {
                TJLogError("初始化错误");
                return;
            }

            // This line is reached only after the init calls, so once Init completes,
            // IsSplashReady depends only on CheckState.
            hasSplash = true;
        }



        /// <summary>
        /// Performs one step of the UnInit retry loop. It waits a second if the state is still
        /// UnInit, then reruns Init, which starts another step while the state stays UnInit.
        /// </summary>
        private IEnumerator WaitForCheck()
        {
            if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
            {
                yield return new WaitForSeconds(1);
            }
            Init(mKey);
        }

        /// <summary>
        /// True only for NullLoc or Open. Every Is*Ready check calls this, so the first check after
        /// the state opens runs Init if it has not run yet; Init's own check does not.
        /// </summary>
        private bool CheckState()
        {
            if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.NullLoc ||
                TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                if (hasInit == false)
                {
                    hasInit = true;
                    Init(mKey);
                }
                return true;
            }
            else if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
            {
                // UnInit and Close both report not ready and log which one applies; neither starts
                // a retry from here.
                TJLog("AdLoc UnInit");
                return false;
            }
            else if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Close)
            {
                TJLog("AdLoc Close");
                return false;
            }
            // Any other state value is treated as not open, with no log.
            return false;
        }

        //横幅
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
        //插屏
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }
        //激励视频
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励视频广告");
            incentCallBack = ac;
            // The rewarded format uses its own showIncent call here, unlike the splash path, so
            // its events come back typed "Incent".
            jo.Call("showIncent");
        }
        //开屏
        public override void ShowSplash(System.Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            splashCallBack = ac;
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner readiness reflects only the ad-location state; the Java side is not asked.
            bool isReady = CheckState();

            if (isReady)
            {
                TJLog("Banner加载好啦");
                return true;
            }
            else
            {
                TJLog("Banner没加载好");
                return false;
            }
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");

            // CheckState is evaluated first, so the Java query is skipped whenever the state is
            // not open.
            if (CheckState() && jo.Call<bool>("isInsertReady"))
            {
                TJLog("插屏加载好啦");
                return true;
            }
            else
            {
                TJLog("插屏没加载好");
                return false;
            }
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励视频状态");

            bool ready = CheckState() && jo.Call<bool>("isIncentReady");

            TJLog(ready ? "激励视频已加载" : "激励视频没加载好");
            return ready;
        }

        public override bool IsSplashReady()
        {
            TJLog("检测开屏状态");
            // Splash readiness is not queried from Java; it is the state check plus the hasSplash
            // flag set by Init.
            bool ready = CheckState() && hasSplash;

            TJLog(ready ? "开屏已加载" : "开屏没加载好");
            return ready;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] args = str.Split('|');
            string type = args[0];

            if (type == "Banner")
            {
                // The banner answers true at exposure and false on no ad.
                switch (args[1])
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
                    case "onADExposure":
                        TJLog("曝光Banner广告");

                        if (bannerCallBack != null)
                        {
                            bannerCallBack(true);
                            bannerCallBack = null;
                        }
                        break;
                }
            }

            else if (type == "Insert")
            {
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("已收到插屏广告");
                        break;
                    case "onNoAD":
                        // The interstitial answers true at onADClosed rather than at exposure.
                        // onNoAD reads a third field for its log, as in "Insert|onNoAD|reason".
                        TJLog("无插屏广告:" + args[2]);

                        if (insertCallBack != null)
                        {
                            insertCallBack(false);
                            insertCallBack = null;
                        }
                        break;
                    case "onADExposure":
                        TJLog("曝光插屏广告");
                        break;
                    case "onADClosed":
                        TJLog("关闭插屏广告");

                        if (insertCallBack != null)
                        {
                            insertCallBack(true);
                            insertCallBack = null;
                        }
                        break;
                }
            }
            else if (type == "Splash")
            {
                // The splash answers true only when the ad closes; exposure and click only log.
                switch (args[1])
                {
                    case "onADExposure":
                        TJLog("曝光开屏广告");
                        break;
                    case "onADClicked":
                        TJLog("点击开屏广告");
                        break;
                    case "onADClosed":
                        TJLog("关闭开屏广告");

                        if (splashCallBack != null)
                        {
                            splashCallBack(true);
                            splashCallBack = null;
                        }
                        break;
                    case "onNoAD":
                        if (splashCallBack != null)
                        {
                            // cb keeps the caller's callback for the interstitial fallback, which
                            // answers it with that ad's outcome; the field is cleared afterwards
                            // either way.
                            var cb = splashCallBack;
                            if (TJSDKBase.Instance.IsInsertReady())
                            {
                                TJSDKBase.Instance.ShowInsert(cb, null);
                            }
                            else
                            {
                                splashCallBack(false);
                            }

                            splashCallBack = null;
                        }
                        break;
                }
            }
            else if (type == "Incent")
            {
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("收到激励视频");
                        break;
                    case "onADExposure":
                        TJLog("曝光激励视频");
                        break;
                    case "onNoAD":
                        TJLog("无激励视频");

                        if (incentCallBack != null)
                        {
                            // The fallback order for a missing rewarded ad is splash if ready,
                            // else interstitial, else false. Passing cb hands the same callback
                            // on: with no rewarded ad but a ready splash, the caller is answered
                            // by that splash ad's outcome.
                            var cb = incentCallBack;

                            if (TJSDKBase.Instance.IsSplashReady())
                            {
                                TJSDKBase.Instance.ShowSplash(cb, null);
                            }
                            else if (TJSDKBase.Instance.IsInsertReady())
                            {
                                TJSDKBase.Instance.ShowInsert(cb, null);
                            }
                            else
                            {
                                incentCallBack(false);
                                incentCallBack = null;
                            }

                            incentCallBack = null;
                        }
                        break;
                    case "onADComplete":
                        TJLog("激励视频完成");

                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                    // onADIncomplete answers false and onADClosed only logs, so a reward is
                    // reported only by onADComplete.
                    case "onADIncomplete":
                        TJLog("激励视频未完成");

                        if (incentCallBack != null)
                        {
                            incentCallBack(false);
                            incentCallBack = null;
                        }
                        break;
                    case "onADClicked":
                        TJLog("点击激励视频");
                        break;
                    case "onADClosed":
                        TJLog("关闭激励视频");
                        break;
                    default:
                        TJLog("其它激励视频回调：" + args[1]);
                        break;
                }
            }
        }

    }
}

/*
 * Drives a Java ad object through instance calls with banner, interstitial and splash slots, and
 * serves rewarded requests with the splash ad. ShowIncent stores the action in incentCallBack but
 * calls the native splash show, and the Splash events in OnADCallBack report to incentCallBack.
 * Init reads slots from positional keys and stops if the first is missing. Each action is called
 * at most once with true or false, then cleared. When no splash ad is available, the pending
 * action is handed to an interstitial through TJSDKBase.Instance if one is ready.
 */
using System;
using UnityEngine;
namespace BelviNia.EvviTec.Ads
{
    public class VivoAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.vivo.ads.Main");
            // Key layout: [0] goes to init and is required; [1] is the banner, [2] the
            // interstitial and [3] the splash. A null or absent entry skips that slot.
            if (key.Length >= 1 && key[0] != null)
            {
                jo.Call("init", key[0]);

            }
            else
            {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length >= 2 && key[1] != null)
            {
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            }

            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initInsert", key[2]);
            }
            if (key.Length >= 4 && key[3] != null)
            {
                jo.Call("initSplash", key[3]);
                // hasSplash is the only signal IsIncentReady uses.
                hasSplash = true;
            }
        }


        public override void ShowBanner(Action<bool> ac)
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

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励开屏广告");
            incentCallBack = ac;
            // Rewarded requests run the splash ad, so their success and failure arrive as Splash
            // events, not Incent ones.
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            if(jo.Call<bool>("isBannerReady"))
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
            TJLog("检测插屏状态");
            if (jo.Call<bool>("isInsertReady"))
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

            TJLog("检测激励开屏状态");
            // No native query is made: this returns true whenever a splash slot was configured at
            // Init, whether or not an ad has loaded.
            bool ready = hasSplash;
            TJLog(ready ? "激励开屏已加载" : "激励开屏没加载好");
            return ready;
        }


        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Events are TYPE|STATE, and arr[2] is read only for Insert onNoAD. Incent messages
            // match no case here, because rewarded results come back as Splash events.
            string[] arr = str.Split('|');
            switch (arr[0])
            {
                case "Banner":
                    switch (arr[1])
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
                    break;
                case "Insert":
                    switch (arr[1])
                    {
                        case "onADReceive":
                            TJLog("已收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告:" + arr[2]);
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case "onADExposure":
                            TJLog("曝光插屏广告");
                            break;
                        // Interstitial success is reported on close; this also delivers results
                        // for actions forwarded here from a failed splash.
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
                case "Splash":
                    switch (arr[1])
                    {
                        case "onADExposure":
                            TJLog("曝光开屏广告");
                            break;
                        case "onADClicked":
                            TJLog("点击开屏广告");
                            break;
                        case "onADClosed":
                            TJLog("关闭开屏广告");
                            // A splash close counts as a completed reward, so incentCallBack gets
                            // true.
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onNoAD":
                            // If no splash ad shows, the pending action goes to an interstitial
                            // when one is ready and receives that ad's result; otherwise it gets
                            // false. The field is cleared after the hand-off.
                            if (incentCallBack != null)
                            {
                                Action<bool> iac = incentCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(iac);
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
            }
        }

    }
}

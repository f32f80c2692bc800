/*
 * Drives an Android ad library through one AndroidJavaObject. Init builds that object and gives it
 * the "TJSDK"/"OnADReciever" names. Each Show method stores the caller's Action<bool> in a
 * base-class field and then asks the Java side to display an ad. OnADCallBack later turns the
 * reply strings into a single true or false for that stored callback, then sets the field to null
 * so a later event of the same kind finds nothing to call. Incentive and splash requests share
 * both the Java "showSplash" call and the incentCallBack field, and a splash with no fill is
 * handed on to an interstitial.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class MeizuAds :AdsBase
    {
        public override void Init(params string[] key)
        {
            // The Java object and its callback registration are made only on the first Init; later
            // calls reuse them and only repeat the per-slot init calls below.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.meizu.ads.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }
            // Keys are positional: index 0 is the banner, 1 the interstitial and 2 the splash. A
            // missing or null entry just leaves that slot uninitialised, so Init() with no
            // arguments only creates the Java object.
            if (key.Length > 0 && key[0] != null)
                jo.Call("initBanner", key[0],(int)bannerPos,(int)bannerWidth);
            if (key.Length > 1 && key[1] != null)
                jo.Call("initInsert", key[1]);
            if (key.Length > 2 && key[2] != null)
                jo.Call("initSplash", key[2]);
        }
        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            // Storing the callback replaces any pending one without invoking it; the result
            // arrives later through OnADCallBack as "Banner|onADExposure" (true) or
            // "Banner|onNoAD" (false).
            bannerCallBack = ac;
            jo.Call("showBanner");
        }
        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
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
            TJLog("展示激励插屏广告");
            // Rewarded requests are served by the Java splash call, so their outcome comes back as
            // "Splash" messages and is reported through incentCallBack.
            incentCallBack = ac;
            jo.Call("showSplash");
        }
        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示开屏广告");
            // ShowSplash writes the same incentCallBack field as ShowIncent, so a splash request
            // and an incentive request pending together overwrite each other.
            incentCallBack = ac;
            jo.Call("showSplash");
        }

        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner readiness, like incentive readiness below, is a constant true with no Java
            // query; only IsInsertReady asks the Java side.
            return true;
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插频状态"); 
            // Asks the Java object synchronously; the result is only logged and returned, not
            // cached.
            bool isReady = jo.Call<bool>("isInsertReady");
            TJLog(isReady ? "插屏已加载" : "插屏没加载好");
            return isReady;
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励插频状态");
            return true;
        }

        public override void RemoveAd()
        {
            TJLog("移除广告");
            jo.Call("removeAd");
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Messages are "Kind|event" with an optional third field. Every handled kind reads
            // ss[1], so a message needs at least one '|', and the Splash "onNoAD" branch also
            // reads ss[2].
            string[] ss = str.Split('|');
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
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
                        case "onADExposure":
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null)
                            {
                                // Banner success is reported on exposure, not on load, and
                                // clearing the field afterwards keeps later exposures of the same
                                // banner from calling again.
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
                            TJLog("其它Banner回调：" + ss[1]);
                            break;
                    }
                    break;
                case "Insert":
                    switch (ss[1])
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
                                // Interstitial success is reported only when the ad closes, so the
                                // caller resumes after the ad is gone; exposure and click are only
                                // logged.
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它插屏回调：" + ss[1]);
                            break;
                    }
                    break;
                case "Splash":
                    switch (ss[1])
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
                            TJLog("无开屏广告："+ss[2]);
                            if (incentCallBack != null)
                            {
                                // The pending callback is passed on as it is, so the caller's
                                // result comes from the interstitial when TJSDKBase.Instance
                                // reports one ready, and is false otherwise.
                                Action<bool> s = incentCallBack;

                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s);
                                else
                                    incentCallBack(false);
                                incentCallBack = null;
                                // Returning here leaves OnADCallBack at once; since nothing
                                // follows the switch, this has the same effect as break.
                                return;
                            }
                            break;
                    }
                    break;
            }
        }
    }
}

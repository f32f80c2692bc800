/*
 * Bridges AdsBase to an Android ad library through an AndroidJavaObject built on each Init from
 * positional keys: an app key, then banner, interstitial and rewarded-video ids. Show methods
 * store the caller's Action<bool> in the base field for that kind and ask Java to display.
 * OnADCallBack parses "Kind|event" replies, calls the stored callback once and clears it. A
 * rewarded video succeeds on "onADComplete" and fails on "onADIncomplete" or no fill; on no fill
 * it is first handed to a splash or interstitial through TJSDKBase.Instance. LoadIncent forwards
 * an explicit video load request to Java.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class QihooAds : AdsBase
    {
        private bool isSuccess;
        public override void Init(params string[] key)
        {
            // Replaced on every Init, even when the key check below fails.
            jo = new AndroidJavaObject("com.qihoo.ads.Main");
            // Index 0 is required; without it Init logs an error and returns, leaving the banner,
            // interstitial and video uninitialised.
            if (key.Length > 0 && key[0] != null)
                jo.Call("init", key[0]);
            else
            {
                TJLogError("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null)
                jo.Call("initBanner", key[1], (int)bannerPos, (int)bannerWidth);
            if (key.Length > 2 && key[2] != null)
                jo.Call("initInsert", key[2]);
            // Index 3 is the rewarded video id used by the "Incent" calls below.
            if (key.Length > 3 && key[3] != null)
                jo.Call("initIncent", key[3]);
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
            // Replaces any pending incentive callback without invoking it; the result arrives as
            // an "Incent" message.
            incentCallBack = ac;
            jo.Call("showIncent");
        }
        public override void LoadIncent()
        {
            // No callback is stored here; whether a video is loaded is read afterwards through
            // IsIncentReady.
            jo.Call("loadIncent");
        }
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            // Banner readiness is fixed at false with no Java query.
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
            else
            {
                TJLog("插屏没加载好");
                return false;
            }
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励视频状态");
            // Interstitial and video readiness are both asked of the Java side on each call and
            // not cached.
            if (jo.Call<bool>("isIncentReady"))
            {
                TJLog("激励视频加载好啦");
                return true;
            }
            else
            {
                TJLog("激励视频没加载好");
                return false;
            }
        }
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Handled kinds read ss[1], so replies need at least one '|', and the Insert "onNoAD"
            // branch also reads ss[2]. Events with no case in the Banner and Insert switches are
            // dropped without a log.
            string[] ss = str.Split('|');
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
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
                                // Banner success is reported on exposure, and the field is cleared
                                // so later exposures call nothing.
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                    }
                    break;
                case "Insert":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("已收到插屏广告");
                            break;
                        case "onNoAD":
                            TJLog("无插屏广告:" + ss[2]);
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
                                // Interstitial success is reported on close only; exposure is only
                                // logged.
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                    }
                    break;
                case "Incent":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            TJLog("收到激励视频");
                            break;
                        case "onNoAD":
                            TJLog("无激励视频");
                            if (incentCallBack != null)
                            {
                                // Fallback order for a video with no fill: a splash if
                                // TJSDKBase.Instance reports one ready, else a ready interstitial,
                                // else false. The caller's callback goes to whichever ad is shown,
                                // and the field is cleared either way.
                                Action<bool> s = incentCallBack;
                                if (TJSDKBase.Instance.IsSplashReady())
                                    TJSDKBase.Instance.ShowSplash(s);
                                else
                                if (TJSDKBase.Instance.IsInsertReady())
                                    TJSDKBase.Instance.ShowInsert(s);
                                else
                                    incentCallBack(false);
                                incentCallBack = null;
                            }
                            break;
                        case "onADComplete":
                            TJLog("激励视频完成");
                            if (incentCallBack != null)
                            {
                                // The result is final on completion; the later "onADClosed" finds
                                // the field null and only logs.
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        case "onADIncomplete":
                            TJLog("激励视频未完成");
                            if (incentCallBack != null)
                            {
                                // For example, "Incent|onADIncomplete" reports false and clears
                                // the field, so a following "Incent|onADClosed" only logs.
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
                            TJLog("其它激励视频回调：" + ss[1]);
                            break;
                    }
                    break;
            }
        }
    }
}

/*
 * Drives a Java ad class through static calls for banner, interstitial and splash, with the
 * rewarded slot served by splash. Init sets up formats according to how many keys are given, and
 * every readiness check reports true without asking Java. Show methods store the caller's
 * callback, and OnADCallBack answers it from "Type|Event[|detail]" messages. Missing splash or
 * "Video" ads fall back to other formats through TJSDKBase.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    public class YumiAds : AdsBase
    {
        /// <summary>
        /// The field is static, so the Java object is shared by every instance of this class and
        /// created only once.
        /// </summary>
        static AndroidJavaObject jc;

        public override void Init(params string[] key)
        {
            if (jc == null)
            {
                jc = new AndroidJavaObject("com.yumi.Main");
            }

            // Keys are positional and counted, not null-checked: one key sets up the banner, two
            // add the interstitial, and three add the splash and set hasSplash. For example, ["b",
            // "i"] initializes the banner and interstitial only.
            if (key.Length >= 1)
            {
                // CallStatic invokes static Java methods; jc serves only as the handle to the
                // class.
                jc.CallStatic("initBanner", key[0], (int)bannerPos);
            }
            if (key.Length >= 2)
            {
                jc.CallStatic("initInsert", key[1]);
            }
            if (key.Length >= 3)
            {
                jc.CallStatic("initSplash", key[2]);
                hasSplash = true;
            }
        }

        //横幅
        public override void ShowBanner(System.Action<bool> ac)
        {
            bannerCallBack = ac;
            jc.CallStatic("showBanner");
        }

        public override void CloseBanner()
        {
            jc.CallStatic("closeBanner");
        }

        //插屏
        public override void ShowInsert(System.Action<bool> ac)
        {
            TJLog("调用播放插屏广告");
            insertCallBack = ac;
            jc.CallStatic("showInsert");
        }

        //视频出现时播放开屏视频
        public override void ShowIncent(System.Action<bool>ac)
        {
            TJLog("调用播放激励开屏广告");
            incentCallBack = ac;
            // The rewarded request plays the splash format, so its result arrives as "Splash"
            // events.
            jc.CallStatic("showSplash");
        }

        /// <summary>
        /// Readiness is fixed at true for banner, interstitial and rewarded alike, so a failed load
        /// is reported only later, through the onNoAD events.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            TJLog("Banner加载好啦");
            return true;
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插屏状态");
            TJLog("插屏加载好啦");
            return true;
        }

        public override bool IsIncentReady()
        {
            TJLog("检测开屏状态");
            TJLog("开屏加载好啦");
            return true;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] args = str.Split('|');
            string type = args[0];

            if (type == "Banner")
            {
                // The banner answers true at exposure and false on no ad; a received ad only logs.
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
                        // The interstitial answers true when it closes; onNoAD reads a third
                        // field, such as "Insert|onNoAD|reason", for its log.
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

                        // Splash closing answers the rewarded callback with true, since ShowIncent
                        // plays the splash.
                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                    case "onNoAD":
                        if (incentCallBack != null)
                        {
                            // With no splash ad, the rewarded callback is handed to TJSDKBase's
                            // ShowInsert if an interstitial is ready, and otherwise answered
                            // false. The field is cleared in both cases.
                            var cb = incentCallBack;
                            if(TJSDKBase.Instance.IsInsertReady())
                            {
                                TJSDKBase.Instance.ShowInsert(cb, null);
                            }
                            else
                            {
                                incentCallBack(false);
                            }
                            
                            incentCallBack = null;
                        }
                        break;
                }
            }
            else if (type == "Video")
            {
                // No Show method here starts "Video" events, but their results still go to the
                // rewarded callback.
                switch (args[1])
                {
                    case "onADReceive":
                        TJLog("接收到视频广告");
                        break;
                    case "onNoAD":
                        TJLog("请求视频广告失败:" + args[2]);

                        // The fallback order is splash, then interstitial, then false. Unlike the
                        // other branches, the field is left set when a fallback ad is shown, so a
                        // later Splash onADClosed or Video onADIncentived can still answer it.
                        if (incentCallBack != null)
                        {
                            if (TJSDKBase.Instance.IsSplashReady())
                            {
                                TJSDKBase.Instance.ShowSplash(incentCallBack, null);
                            }
                            else if (TJSDKBase.Instance.IsInsertReady())
                            {
                                TJSDKBase.Instance.ShowInsert(incentCallBack, null);
                            }
                            else
                            {
                                incentCallBack(false);
                                incentCallBack = null;
                            }
                        }
                        break;
                    case "onADExposure":
                        TJLog("展示视频广告");
                        break;
                    case "onADClosed":
                        TJLog("关闭视频广告");
                        break;
                    case "onADClicked":
                        TJLog("点击视频广告");
                        break;
                    // The reward is reported here, not at close; onADClosed only logs.
                    case "onADIncentived":
                        TJLog("获得激励奖品");

                        if (incentCallBack != null)
                        {
                            incentCallBack(true);
                            incentCallBack = null;
                        }
                        break;
                }
            }
        }
    }
}

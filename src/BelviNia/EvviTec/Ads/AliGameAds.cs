/*
 * Wraps an Android Java ad object for banner, interstitial, rewarded video and splash ads. Init
 * creates the Java object once, registers the receiver and method names for its events, and sets
 * up each kind whose id is present. Each Show stores the caller's callback and asks Java to show.
 * OnADCallBack parses 'Kind|event' strings and resolves the stored callback: true on exposure for
 * banners, on close for interstitials and splash, and on completion for rewarded video. A missing
 * rewarded video falls back to an interstitial, and a missing splash falls back to a rewarded
 * video, both through TJSDKBase.Instance.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
using BelviNia.EvviTec.Tools;

namespace BelviNia.EvviTec.Ads{
    public class AliGameAds : AdsBase{
        public override void Init(params string[] key)
        {
            // The Java object and its callback registration are created only on the first Init;
            // later calls reuse the object and only repeat the init calls.
            if(jo == null)
            {
                jo = new AndroidJavaObject("com.aligame.Main");
                jo.Call("setCallBack", "TJSDK", "OnADReciever");
            }
            // key[0] is the app id and is passed to every later init call. Without it nothing else
            // is set up, and hasSplash keeps its previous value.
            if (key.Length >= 1 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
            else
            {
                TJLogError("初始化错误");//不加载其他了
                return;
            }
            // Each optional id is checked for length and null on its own, so a null in the middle
            // skips only that kind; for example {app, null, ins} sets up the interstitial but no
            // banner.
            if (key.Length >= 2 && key[1] != null)
            {
                // bannerPos and bannerWidth go to Java as their enum ints, so SetBannerPos has to
                // be called before Init to take effect.
                jo.Call("initBanner", key[0], key[1], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length >= 3 && key[2] != null)
            {
                jo.Call("initInsert", key[0], key[2]);
            }
            if (key.Length >= 4 && key[3] != null)
            {
                jo.Call("initIncent", key[0],  key[3]);
            }
            if (key.Length >= 5 && key[4] != null)
            {
                jo.Call("initSplash", key[0], key[4]);
                // Marks splash as configured; nothing in this class resets it.
                hasSplash = true;
            }
        }
        /// <summary>
        /// Replaces any pending banner callback, so an earlier caller waiting on the banner is no
        /// longer reachable through this field.
        /// </summary>
        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            bannerCallBack = ac;
            jo.Call("showBanner");
        }
        /// <summary>
        /// Only asks Java to close the banner; a pending banner callback is left as it is.
        /// </summary>
        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
            jo.Call("closeBanner");
        }
        /// <summary>
        /// The callback is resolved by the interstitial's closed (true) or noAD (false) event.
        /// </summary>
        public override void ShowInsert(Action<bool> ac )
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }
        /// <summary>
        /// The callback is resolved by complete (true), or by noAD through the interstitial
        /// fallback or false.
        /// </summary>
        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励视频广告");
            incentCallBack = ac;
            jo.Call("showIncent");
        }
        /// <summary>
        /// The callback is resolved by the splash closed event or by the noAD fallback. Nothing
        /// here checks hasSplash.
        /// </summary>
        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示开屏广告");
            splashCallBack = ac;
            jo.Call("showSplash");
        }
        /// <summary>
        /// Always reports ready without asking Java, so callers go ahead with ShowBanner even when
        /// no banner has loaded.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");//ali暂时没有提供isBannerReady
            return true;
        }
        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            // Asks Java directly and starts no new load when the answer is false.
            bool isReady = jo.Call<bool>("isInsertReady");
            TJLog(isReady ? "插屏已加载" : "插屏没加载好");
            return isReady;
        }
        public override bool IsIncentReady()
        {
            TJLog("检测激励插频状态");
            bool isReady = jo.Call<bool>("isIncentReady");
            TJLog(isReady ? "激励视频已加载" : "激励视频没加载好");
            return isReady;
        }

        /// <summary>
        /// Expects at least 'Kind|event'. Fields are read only inside the known kind cases, so an
        /// unknown kind is just logged. For a known kind, a string without '|' throws on args[1].
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            var args = str.Split('|');
            string type = args[0];
            switch (type)
            {
                case AdsTypes.banner:
                    switch (args[1])
                    {
                        // Events that only log leave the pending callback untouched.
                        case AdsStates.recive:
                            TJLog("收到Banner广告");
                            break;
                        case AdsStates.noAD:
                            TJLog("无Banner广告");
                            // A banner show resolves on the first noAD (false) or exposure (true).
                            // The reset to null makes later banner events for the same show only
                            // log.
                            if(bannerCallBack != null)
                            {
                                bannerCallBack(false);
                                bannerCallBack = null;
                            }
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null)
                            {
                                bannerCallBack(true);
                                bannerCallBack = null;
                            }
                            break;
                        case AdsStates.clicked:
                            TJLog("点击Banner广告");
                            break;
                        case AdsStates.closed:
                            TJLog("关闭Banner广告");
                            break;
                        default:
                            TJLog("其它Banner回调："+args[1]);
                            break;
                    }
                    break;
                case AdsTypes.insert:
                    switch (args[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到插屏广告");
                            break;
                        case AdsStates.noAD:
                            TJLog("无插屏广告");
                            if (insertCallBack != null)
                            {
                                insertCallBack(false);
                                insertCallBack = null;
                            }
                            break;
                        case AdsStates.open:
                            TJLog("打开插屏广告");
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光插屏广告");
                            break;
                        case AdsStates.clicked:
                            TJLog("点击插屏广告");
                            break;
                        case AdsStates.closed:
                            TJLog("关闭插屏广告");
                            // Interstitial success is reported on close rather than on exposure,
                            // so the caller resumes after the ad is dismissed.
                            if (insertCallBack != null)
                            {
                                insertCallBack(true);
                                insertCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它插屏回调：" + args[1]);
                            break;
                    }
                    break;
                case AdsTypes.incent:
                    switch (args[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到激励视频广告");
                            break;
                        case AdsStates.noAD:
                            TJLog("无激励视频广告");
                            if (incentCallBack != null)//激发视频无广告时尝试插屏或返回失败
                            {
                                // The callback is copied before the field is cleared so it can be
                                // handed to TJSDKBase.Instance.ShowInsert, whose interstitial
                                // events then decide the result.
                                Action<bool> ac = incentCallBack;
                                if (TJSDKBase.Instance.IsInsertReady())
                                {
                                    TJSDKBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                // Cleared after either branch, so a later rewarded event cannot
                                // call it a second time.
                                incentCallBack = null;
                            }
                            break;
                        case AdsStates.open:
                            TJLog("打开激励视频广告");
                            break;
                        case AdsStates.exposure:
                            TJLog("曝光激励视频广告");
                            break;
                        case AdsStates.clicked:
                            TJLog("点击激励视频广告");
                            break;
                        // Closing without a complete event does not resolve the callback; it stays
                        // pending until complete arrives or the next ShowIncent replaces it.
                        case AdsStates.closed:
                            TJLog("关闭激励视频广告");
                            break;
                        // complete is the only rewarded event that reports true.
                        case AdsStates.complete:
                            TJLog("完成激励视频广告");
                            if (incentCallBack != null)
                            {
                                incentCallBack(true);
                                incentCallBack = null;
                            }
                            break;
                        default:
                            TJLog("其它激励插屏回调：" + args[1]);
                            break;
                    }
                    break;
                case AdsTypes.splash:
                    switch (args[1])
                    {
                        // Splash handles only these four states; any other splash event, including
                        // receive, is ignored without logging.
                        case AdsStates.exposure:
                            TJLog("曝光开屏广告");
                            break;
                        case AdsStates.clicked:
                            TJLog("点击开屏广告");
                            break;
                        case AdsStates.closed:
                            TJLog("关闭开屏广告");
                            if (splashCallBack != null)
                            {
                                splashCallBack(true);
                                splashCallBack = null;
                            }
                            break;
                        case AdsStates.noAD:
                            // Splash noAD expects a third field carrying the reason, as in
                            // 'Splash|onNoAD|reason'.
                            TJLog("无开屏广告："+ args[2]);
                            if (splashCallBack != null)
                            {
                                Action<bool> ac = splashCallBack;
                                // The fallback is a rewarded video, so a splash caller can end up
                                // resolved by that video's complete event.
                                if (TJSDKBase.Instance.IsIncentReady())
                                {
                                    TJSDKBase.Instance.ShowIncent(ac);
                                }
                                else
                                {
                                    splashCallBack(false);
                                }
                                splashCallBack = null;
                            }
                            break;
                    }
                    break;
            }

        }
    }
}

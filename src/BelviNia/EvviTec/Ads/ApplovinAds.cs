/*
 * Drives rewarded and interstitial video through the AppLovin Unity plugin instead of a Java
 * object. Init sets the SDK key and listener and preloads both kinds. Every load failure triggers
 * another load, and every hide reports to the pending callback and loads the next ad. OnADCallBack
 * matches event strings by substring. The rewarded callback receives whether a reward-approved
 * event arrived between ShowIncent and the hide.
 */
using System;
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Ads{
    public class ApplovinAds : AdsBase{
        // Set by the reward's approval, read when the rewarded video is hidden.
        bool rewardApproved;

        public override void Init(params string[] key)
        {
            // Needs at least two keys: key[0] is the SDK key and key[1] is the listener passed to
            // SetUnityAdListener. A shorter array throws.
            TJLog("Applovin Init key"+key[0]);
            AppLovin.SetSdkKey(key[0]);
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener(key[1]);
            LoadIncent();//视频三小时后取不到了
            LoadInsert();
        }

        public override void ShowIncent(Action<bool> ac)
        {
            incentCallBack = ac;
            // Reset before showing, so only an approval that arrives during this show counts.
            rewardApproved = false;
            TJLog("展示激励视频");
            AppLovin.ShowRewardedInterstitial();
        }
        /// <summary>
        /// Interstitials are shown here; ShowInsert is not overridden and only logs the base error.
        /// </summary>
        public override void ShowInsertVideo(Action<bool> ac)
        {
            insertCallBack = ac;
            TJLog("展示插屏视频");
            AppLovin.ShowInterstitial();
        }
        
        public override void OnADCallBack(string ev)
        {
            TJLog("回调信息: "+ev);
            // Substring checks run in order, so each event takes the first branch whose marker it
            // contains. Reward events carry the amount and name as the second and third fields,
            // and double.Parse throws if the second field is not a number.
            if (ev.Contains("REWARDAPPROVEDINFO"))
            { 
                var results = ev.Split('|');
                double amount = double.Parse(results[1]);
                string name = results[2];
                TJLog($"视频开始播放  ");
                rewardApproved = true;
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {
                TJLog($"load reward video success");
            }
            else if (ev.Contains("LOADEDINTER")) 
            {
                TJLog($"load inter video success");
            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
                // A failed load immediately requests another, with no delay or limit.
                TJLog($"load reward video fail go to load again");
                LoadIncent();
            }
            else if (ev.Contains("LOADINTERFAILED"))
            {
                TJLog($"load inter video fail go to load again");
                LoadInsert();
            }
            else if (ev.Contains("HIDDENREWARDED")) 
            {
                TJLog($"视频播放完成，现在取下次视频");
                // Hiding the rewarded video reports to its pending callback whether the reward was
                // approved, and requests the next rewarded video.
                if (incentCallBack != null)
                {
                    incentCallBack(rewardApproved);
                    incentCallBack = null;
                }
                LoadIncent();
            }
            else if (ev.Contains("HIDDENINTER")) 
            {
                // The interstitial callback always receives true on hide, whether or not the ad
                // was watched to the end.
                TJLog($"视频播放完成，现在取下次视频");
                if (insertCallBack != null)
                {
                    insertCallBack(true);
                    insertCallBack = null;
                }
                LoadInsert();
            }
        }

        public override void LoadIncent() 
        {
            TJLog("获取视频");
            AppLovin.LoadRewardedInterstitial();
        }
        public override void LoadInsert() 
        {
            TJLog("获取插频");
            AppLovin.PreloadInterstitial();
        }
        public override bool IsBannerReady()
        {
            return false;
        }
        /// <summary>
        /// A not-ready answer also starts a load, so polling readiness keeps requests going.
        /// </summary>
        public override bool IsIncentReady()
        {
            if (AppLovin.IsIncentInterstitialReady())
            {
                TJLog("视频加载好啦");
                return true;
            }
            else
            {
                TJLog("视频没加载好");
                LoadIncent();
                return false;
            }
        }
        public override bool IsInsertReady()
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                TJLog("插频加载好啦");
                return true;
            }
            else
            {
                TJLog("插频没加载好");
                LoadInsert();
                return false;
            }
        }
    }
}

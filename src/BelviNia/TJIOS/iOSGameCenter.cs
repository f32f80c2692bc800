/*
 * Wraps Unity's Social API for Game Center. Connect authenticates and runs the CallBackInfo entry
 * under ConnectResult.SUCCESS or ConnectResult.FAIL. Score, achievement and UI calls are skipped
 * unless the local user is authenticated, while the load calls go straight through without that
 * check.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BelviNia.TJIOS
{
    public class iOSGameCenter : Singleton<iOSGameCenter>
    {
      
        public bool IsConnected
        {
            get
            {
                return Social.localUser.authenticated;
            }
        }

        public void Connect(CallBackInfo cbi)
        {
            // A null cbi is replaced with an empty one, so the result can always be run on it.
            if (cbi == null) cbi = new CallBackInfo();
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    cbi.Run(ConnectResult.SUCCESS);
                }
                else
                {
                    cbi.Run(ConnectResult.FAIL);
                }
            });
            
        }

        public void ReportScore(string leaderboardId, long score, Action<bool> onDone = null)
        {
            // When the user is not authenticated, nothing is reported and onDone is never invoked;
            // the same holds for ReportProgress.
            if (this.IsConnected) Social.ReportScore(score, leaderboardId, onDone);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> onDone = null)
        {
            if (this.IsConnected) Social.ReportProgress(achievementId, progress, onDone);
        }

        public void ShowLeaderboard()
        {
            if (this.IsConnected) Social.ShowLeaderboardUI();
        }

        public void ShowAchievements()
        {
            if (this.IsConnected) Social.ShowAchievementsUI();
        }

        public void LoadFriends(Action<bool> onDone = null)
        {
            // Not gated on IsConnected, unlike the report and show calls.
            Social.localUser.LoadFriends(onDone);
        }

        public void LoadAchievements(Action<UnityEngine.SocialPlatforms.IAchievement[]> onDone = null)
        {
            Social.LoadAchievements(onDone);
        }

        public void LoadAchievementDescriptions(Action<UnityEngine.SocialPlatforms.IAchievementDescription[]> onDone = null)
        {
            Social.LoadAchievementDescriptions(onDone);
        }
    }
}

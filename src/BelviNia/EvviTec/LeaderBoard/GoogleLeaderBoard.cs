/*
 * Static bridge to the com.tj.LeaderBoard Java object. Init must run first, because ReportScore
 * and ShowLeaderboard call the object it creates and throw while it is null.
 */
using UnityEngine;

namespace BelviNia.EvviTec.LeaderBoard
{
    public class GoogleLeaderBoard
    {
        /// <summary>
        /// Shared by every call. Calling Init again replaces it.
        /// </summary>
        static AndroidJavaObject LeaderBoardAndroidClass;

        public static void Init()
        {
            LeaderBoardAndroidClass = new AndroidJavaObject("com.tj.LeaderBoard");
            Debug.Log("TJSDK---google排行榜初始化");
            LeaderBoardAndroidClass.Call("InitLeaderBoard");
        }

        public static void ReportScore(string LeadBoardId,int score)
        {
            Debug.Log("TJSDK---google排行榜提交分数");
            LeaderBoardAndroidClass.Call("SubmitScore", LeadBoardId, score);
        }

        public static void ShowLeaderboard()
        {
            Debug.Log("TJSDK---google排行榜展示");
            LeaderBoardAndroidClass.Call("ShowLeardBoard");
        }
    }
}

/*
 * Adapts a Java-side incent video ad to AdsBase. Init builds the Java object and calls init only
 * when key[0] and key[1] are both non-null. ShowIncent stores the callback and starts the video,
 * and OnADCallBack resolves the callback from completion events.
 */
using UnityEngine;
using System;

using BelviNia.EvviTec.Ads;

#region  LanmeiAds
namespace BelviNia.EvviTec.Ads
{
    public class LanmeiAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.lanmei.Main");
            if (key.Length > 1 && key[0] != null && key[1] != null)
            {
                jo.Call("init", key[0], key[1]);
            }
        }

        #region Incent (Video)
        public override void ShowIncent(System.Action<bool> ac)
        {
            TJLog("展示激励视频");
            incentCallBack = ac;
            jo.Call("showIncent");
        }
        public override bool IsIncentReady()
        {
            var result = jo.Call<bool>("isReady");
            TJLog(result ? "激励视频已加载" : "激励视频没加载好");
            return result;
        }
        #endregion

        #region CallBack
        /// <summary>
        /// 回调处理
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            var array = str.Split('|');
            switch (array[0])
            {
                #region 3 Incent (视频广告)
                case "Incent":
                    // Only onADComplete (true) and onADIncomplete (false) resolve the callback.
                    // Every other Incent event falls to default and only logs, which leaves the
                    // callback pending until a later ShowIncent replaces it.
                    switch (array[1])
				    {
					    case "onADClosed":
						    TJLog( "关闭激励视频广告" );
						    break;
					    case "onADComplete":
						    TJLog( "完成激励视频广告" );
						    if ( incentCallBack != null )
						    {
							    incentCallBack( true );
							    incentCallBack = null;
						    }
						    break;
					    case "onADIncomplete":
						    TJLog( "未完成激励视频广告" );
						    if ( incentCallBack != null )
						    {
							    incentCallBack( false );
							    incentCallBack = null;
						    }
						    break;
					    default:
						    TJLog( "其它激励视频回调：" + array[1] );
						    break;
					}
					break;
                    #endregion
            }
        }
        #endregion
    }
}
#endregion

/*
 * Adapts a Java-side incent video ad to AdsBase through the incent slot only. Init builds the Java
 * object and initialises it with two keys, and ShowIncent stores the callback and starts the
 * video. OnADCallBack reports true on completion and false on an incomplete view. On no fill it
 * falls back to a splash ad, then to an insert ad, through TJSDKBase.Instance.
 */
using UnityEngine;
using System;

using BelviNia.EvviTec.Ads;

#region   JinshanAds
namespace BelviNia.EvviTec.Ads
{
    public class JinshanAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.jinshan.Main");
            // Both key[0] and key[1] must be non-null for the Java init call; otherwise init is
            // skipped, though jo is still created.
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
                    switch (array[1])
				    {
					    // Closing only logs. The result comes from onADComplete or onADIncomplete,
					    // whichever arrives first, after which the callback is cleared.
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
					    case "onNoAD":
						    TJLog( "无激励视频广告：" + array[2] );
						    if ( incentCallBack != null )
						    {
							    // Fallback order is splash first, then insert, then false;
							    // whichever ad is chosen receives the same callback.
							    var temp = incentCallBack;
							    if ( TJSDKBase.Instance.IsSplashReady() )
							    {
							    	TJSDKBase.Instance.ShowSplash(temp);
							    }
							    else if ( TJSDKBase.Instance.IsInsertReady() )
							    {
							    	TJSDKBase.Instance.ShowInsert(temp);
							    }
							    else
							    {
								    incentCallBack( false );
							    }
							    incentCallBack = null;
						    }
						    break;
					    // Load errors only log and leave the callback pending.
					    case "onADError":
						    TJLog( "激励视频广告加载错误：" + array[2] );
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

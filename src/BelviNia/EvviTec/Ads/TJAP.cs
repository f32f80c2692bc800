/*
 * Wraps a Java ad manager behind a lazily created singleton component that survives scene loads.
 * Init starts the native side and registers this GameObject's OnADCallBack as the receiver of ad
 * events. Each Show call first stores the caller's ADCallBack under its ad type. Native events
 * arrive as strings such as "Insert|onADClosed": OnADCallBack parses the type and state, runs the
 * set stored for that type under the state enum, then logs a readable message. OnRecieveLog
 * handles init results the same way, using the key saved by Init, and both methods prepend their
 * text to the static log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
	public class TJAP : MonoBehaviour
	{
		#region public enum

		public enum ADTYPE
		{
			Banner,
			Insert,
			Incent,
			Native,
			Splash,
			Awake
		}
		public enum ADSTATE
		{
			onADReceive,
			onADExposure,
			onADClicked,
			onADClosed,
			onNoAD,
			onADOpened,
			onADComplete,
			onADIncomplete,
			onADError
		}
		public enum INITSTATE
		{
			InitSuccess,
			InitFail,
		}
		#endregion

		private AndroidJavaObject jo;

		private bool hasInitComplete;//是否初始化完成
		private string initCallBackHash;

		public static string log;

		private static TJAP instance;
		/// <summary>
		/// On first access this creates a GameObject named after the class and keeps it across
		/// scene loads. The name matters, because Init passes gameObject.name to the native side as
		/// the event target.
		/// </summary>
		public static TJAP Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject o = new GameObject(typeof(TJAP).Name);
					instance = o.AddComponent<TJAP>();
					DontDestroyOnLoad(o);
					instance.jo = new AndroidJavaObject("com.tjap.Manager");
				}
				return instance;
			}
		}
		/// <summary>
		/// 初始化
		/// </summary>
		public void Init(string appKey, ADCallBack cb = null)
		{
			jo.CallStatic("start", appKey);
			jo.CallStatic("setCallBack", this.gameObject.name, "OnADCallBack");
			if (cb == null)
			{
				cb = new ADCallBack();
			}
			// Only the manager key is kept. OnRecieveLog later looks the set up with it and runs
			// it under INITSTATE.InitSuccess or INITSTATE.InitFail.
			initCallBackHash = ADCallBackManager.Set(cb);
		}
		/// <summary>
		/// 查询初始化状态
		/// </summary>
		/// <returns>The init state.</returns>
		public bool GetInitState()
		{
			return hasInitComplete;
		}
		/// <summary>
		/// 显示横幅广告
		/// </summary>
		public void ShowBanner(ADCallBack cb = null)
		{
			CheckCallBack(ADTYPE.Banner, cb);
			jo.CallStatic("showBanner");
		}
		/// <summary>
		/// 关闭Banner
		/// </summary>
		public void CloseBanner()
		{
			jo.CallStatic("closeBanner");
		}
		/// <summary>
		/// 修改横幅位置为顶部
		/// </summary>
		public void SetBannerUp()
		{
			jo.CallStatic("setBannerUp", true);
		}
		/// <summary>
		/// 设置横幅关闭按钮为开
		/// </summary>
		public void OpenBannerCloseButton()
		{
			jo.CallStatic("setBannerClose", true);
		}
		/// <summary>
		/// 显示开屏
		/// </summary>
		public void ShowSplash(ADCallBack cb = null)
		{
			CheckCallBack(ADTYPE.Splash, cb);
			jo.CallStatic("showSplash");
		}
		/// <summary>
		/// 插屏是否加载完成
		/// </summary>
		/// <returns><c>true</c>, if insert ready was ised, <c>false</c> otherwise.</returns>
		public bool IsInsertReady()
		{
			return jo.CallStatic<bool>("isInsertReady");
		}
		/// <summary>
		/// 展示插屏
		/// </summary>
		public void ShowInsert(ADCallBack cb = null)
		{
			CheckCallBack(ADTYPE.Insert, cb);
			jo.CallStatic("showInsert");
		}

		/// <summary>
		/// 视频广告是否加载完成
		/// </summary>
		/// <returns><c>true</c>, if incent video ready was ised, <c>false</c> otherwise.</returns>
		public bool isIncentVideoReady()
		{
			return jo.CallStatic<bool>("isIncentReady");
		}

		/// <summary>
		/// 显示视频广告
		/// </summary>
		public void ShowIncentVideo(ADCallBack cb = null)
		{
			CheckCallBack(ADTYPE.Incent, cb);
			jo.CallStatic("showIncent");
		}
		/// <summary>
		///vivo版本退出广告
		/// </summary>
		public void QuitGame()
		{
			jo.CallStatic("quitGame");
		}
		/// <summary>
		/// Maps each ad type to the manager key of its latest callback set. A new Show call for the
		/// same type replaces the key, so later events for that type reach only the newest set.
		/// </summary>
		private Dictionary<ADTYPE, string> adCallBackHash = new Dictionary<ADTYPE, string>();

		private void CheckCallBack(ADTYPE adType, ADCallBack cb)
		{
			if (cb == null)
			{
				cb = new ADCallBack();
			}
			// The placeholder added here is overwritten on the next line, so the net effect is an
			// insert-or-replace of the key for this ad type.
			if (!adCallBackHash.ContainsKey(adType))
			{
				adCallBackHash.Add(adType, "null");
			}
			adCallBackHash[adType] = ADCallBackManager.Set(cb);
		}


		/// <summary>
		/// 日志接收方法
		/// </summary>
		/// <param name="logStr">Log string.</param>
		public void OnRecieveLog(string logStr)
		{
			// Matching is by substring, so any text containing the marker counts. Success sets
			// hasInitComplete, which GetInitState returns; a failure leaves the flag as it was.
			if (logStr.Contains("initSuccess"))
			{
				hasInitComplete = true;
				// Run removes the action after firing it, so a repeated success marker sets the
				// flag again but runs no action.
				ADCallBackManager.Get(initCallBackHash).Run(INITSTATE.InitSuccess);
			}
			else if (logStr.Contains("initFail"))
			{
				ADCallBackManager.Get(initCallBackHash).Run(INITSTATE.InitFail);
			}
			Debug.Log("TJAP OnRecieveLog: " + logStr);
			// Prepends, so TJAP.log reads newest first.
			TJAP.log = logStr + "\n" + TJAP.log;
		}

		void OnADCallBack(string result)
		{
			string str = string.Empty;
			// The expected format is TYPE|STATE, with a third field carrying error text for onNoAD
			// and onADError. For example, "Banner|onNoAD|3" gives type Banner, state onNoAD and
			// arr[2] = "3".
			string[] arr = result.Split('|');
			ADTYPE type = ADTYPE.Banner;
			ADSTATE state = ADSTATE.onADReceive;
			// A parse failure, or a handler that throws, is logged as an error, and the message is
			// not reported as an ad event.
			try
			{
				// Enum.Parse throws on a name that matches no member, and a message without a '|'
				// leaves arr[1] out of range; both cases land in the catch below.
				type = (ADTYPE)Enum.Parse(typeof(ADTYPE), arr[0]);
				state = (ADSTATE)Enum.Parse(typeof(ADSTATE), arr[1]);
				if (adCallBackHash.ContainsKey(type))
				{
					// The set is run keyed by the ADSTATE value, so callers register actions with
					// Set(TJAP.ADSTATE.onADClosed, ...). Each registered state fires once per
					// registration.
					ADCallBackManager.Get(adCallBackHash[type]).Run(state);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("TJAP OnADCallBack " + result + ": " + e.Message);
				return;
			}

			// This switch only builds the log text; type and state pairs not listed leave str
			// empty. arr[2] is read only for onNoAD and onADError, so those messages need a third
			// field.
			switch (type)
			{
				case ADTYPE.Banner:
					switch (state)
					{
						case ADSTATE.onADReceive:
							str = "接收到Banner广告";
							break;
						case ADSTATE.onADExposure:
							str = "曝光Banner广告";
							break;
						case ADSTATE.onADClicked:
							str = "点击Banner广告";
							break;
						case ADSTATE.onADClosed:
							str = "关闭Banner广告";
							break;
						case ADSTATE.onNoAD:
							str = "无Banner广告,错误:" + arr[2];
							break;
						default:
							break;
					}
					break;
				case ADTYPE.Insert:
					switch (state)
					{
						case ADSTATE.onADReceive:
							str = "接收到插屏广告";
							break;
						case ADSTATE.onADOpened:
							str = "打开插屏广告";
							break;
						case ADSTATE.onADExposure:
							str = "曝光插屏广告";
							break;
						case ADSTATE.onADClicked:
							str = "点击插屏广告";
							break;
						case ADSTATE.onADClosed:
							str = "关闭插屏广告";
							break;
						case ADSTATE.onNoAD:
							str = "无插屏广告,错误:" + arr[2];
							break;
						default:
							break;
					}
					break;
				case ADTYPE.Incent:
					switch (state)
					{
						case ADSTATE.onADComplete:
							str = "完成激励视频";
							break;
						case ADSTATE.onADIncomplete:
							str = "未完成激励视频";
							break;
						case ADSTATE.onADClosed:
							str = "关闭激励视频";
							break;
						case ADSTATE.onADClicked:
							str = "点击激励视频";
							break;
						case ADSTATE.onNoAD:
							str = "无激励视频,错误:" + arr[2];
							break;
						default:
							break;
					}

					break;
				case ADTYPE.Native:
					switch (state)
					{
						case ADSTATE.onADReceive:
							str = "接收到原生广告";
							break;
						case ADSTATE.onADOpened:
							str = "打开原生广告";
							break;
						case ADSTATE.onADExposure:
							str = "曝光原生广告";
							break;
						case ADSTATE.onADClicked:
							str = "点击原生广告";
							break;
						case ADSTATE.onADClosed:
							str = "关闭原生广告";
							break;
						case ADSTATE.onNoAD:
							str = "无原生广告,错误:" + arr[2];
							break;
						case ADSTATE.onADError:
							str = "原生广告错误,错误:" + arr[2];
							break;
						default:
							break;
					}
					break;
				case ADTYPE.Splash:
					switch (state)
					{
						case ADSTATE.onADExposure:
							str = "曝光开屏广告";
							break;
						case ADSTATE.onADClicked:
							str = "点击开屏广告";
							break;
						case ADSTATE.onADClosed:
							str = "关闭开屏广告";
							break;
						case ADSTATE.onNoAD:
							str = "无开屏广告,错误:" + arr[2];
							break;
						default:
							break;
					}
					break;
				case ADTYPE.Awake:
					switch (state)
					{
						case ADSTATE.onADExposure:
							str = "曝光唤醒广告";
							break;
						case ADSTATE.onADClicked:
							str = "点击唤醒广告";
							break;
						case ADSTATE.onADClosed:
							str = "关闭唤醒广告";
							break;
						case ADSTATE.onNoAD:
							str = "无唤醒广告,错误:" + arr[2];
							break;
						default:
							break;
					}
					break;
			}
			Debug.Log("广告回调信息： " + str);
			TJAP.log = str + "\n" + TJAP.log;

		}
	}
}

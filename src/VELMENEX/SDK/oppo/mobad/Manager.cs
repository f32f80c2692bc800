/*
 * Adapts the ad interface to a native Android ad object that offers a standard and a custom
 * interstitial, a video ad and splash ads. For the normal type, ADReady picks which interstitial
 * is available and records it in insertType. ShowAD later relies on that choice, so a readiness
 * check must come before an interstitial is shown. Each ad kind stores the CallbackInfo of its
 * latest show, and pipe-delimited 'Kind|event' strings from Java are routed to it. Off Android jo
 * stays null and ADReady returns false.
 */
using UnityEngine;
using System;
using static TJIap;
using static TJApp;

namespace VELMENEX.SDK.oppo.mobad
{	
	public class Manager : TJAds.Api
	{
		private AndroidJavaObject jo;

		/// <summary>
		/// This is 0 until the first successful normal readiness check. After that it is 1 for the
		/// standard interstitial and 2 for the custom one. While it is 0, ShowAD shows no
		/// interstitial.
		/// </summary>
		private int insertType;
		private CallbackInfo bannerCallback;
		private CallbackInfo insertCallback;
		private CallbackInfo videoCallback;
		private CallbackInfo splashCallback;
		private CallbackInfo customInsertCallback;
		private CallbackInfo customSplashCallback;

		public override void OnInit()
		{
			RuntimePlatform platform = Application.platform;
			switch ( platform ) 
			{
			case RuntimePlatform.Android:
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.oppo.mobad.Act"))
				{
					jo = cls.GetStatic<AndroidJavaObject>("instance");
				}

				break;

			case RuntimePlatform.OSXEditor:
				break;

			default:
				break;
			}	
		}

		void Start()
		{
			DoInit ();
		}

		public void oppo_mobad_OnCallback(string str)
		{
			Debug.Log ("oppo_mobad_OnCallback = " + str);
			string[] keyvalue = str.Split ('|');
			string key = keyvalue [0];
			string v;

			switch (key)
			{
			case "Insert":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdShow":
					insertCallback.Run(VELMENEX.DevKit.EventType.曝光);
					break;
				case "onAdClose":
					insertCallback.Run(VELMENEX.DevKit.EventType.关闭);
					break;
				}
				break;

			case "Video":
				v = keyvalue [1];
				switch (v) 
				{
				case "onVideoPlayStart":
					videoCallback.Run (VELMENEX.DevKit.EventType.曝光);
					break;
				case "onVideoPlayComplete":
					videoCallback.Run (VELMENEX.DevKit.EventType.结束);
					break;
				// Both close events map to 关闭. After 关闭 runs, its entry is cleared, so if both
				// events arrive, the second does not run the same handlers again.
				case "onVideoPlayClose":
				case "onLandingPageClose":
					videoCallback.Run (VELMENEX.DevKit.EventType.关闭);
					videoCallback.Set (VELMENEX.DevKit.EventType.关闭, null);
					break;
				}

				break;

			case "Splash":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdShow":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.曝光);
					}

					break;

				case "onAdDismissed":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.关闭);
					}

					break;

				case "onAdFailed":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.没有广告);
					}

					break;
				}

				break;

			case "CustomInsert":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdShow":
					customInsertCallback.Run(VELMENEX.DevKit.EventType.曝光);
					break;
				// The custom interstitial reports closing as 'dismiss', and the custom splash
				// reports it as 'close'.
				case "dismiss":
					customInsertCallback.Run(VELMENEX.DevKit.EventType.关闭);
					break;
				}
				break;
			case "CustomSplash":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdShow":
					if (customSplashCallback != null)
					{
						customSplashCallback.Run(VELMENEX.DevKit.EventType.曝光);
					}
					break;

				case "close":
					if (customSplashCallback != null)
					{
						customSplashCallback.Run(VELMENEX.DevKit.EventType.关闭);
					}
					break;

				// Error, failure and timeout all count as 没有广告 for the custom splash.
				case "onAdError":
				case "onAdFailed":
				case "TimeOut":
					if (customSplashCallback != null)
					{
						customSplashCallback.Run(VELMENEX.DevKit.EventType.没有广告);
					}
					break;
				}

				break;
			}
		}

		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			if (jo == null) {
				return false;
			}

			switch (type)
			{
			case TJAds.Type.banner:
				return true;
			case TJAds.Type.normal:
				// The custom interstitial is checked first. When both are loaded the custom one
				// wins and insertType becomes 2.
				if (CustomInsertReady ()) {
					insertType = 2;
					return true;
				}

				if (InsertReady ()) {
					insertType = 1;
					return true;
				}

				return false;
			case TJAds.Type.reward1:
				return VideoReady ();
			case TJAds.Type.reward2:
				return false;
			case TJAds.Type.reward3:
				return false;
			}

			return false;
		}

		public override void ShowAD(TJAds.Param param, TJAds.Type type)
		{
			// The handlers added below attach to the clone returned here, not to param.cbi itself.
			CallbackInfo callback = param.cbi.Clone();

			switch (type)
			{
			case TJAds.Type.banner:
				ShowBanner(callback,(int)param.place);
				break;
			case TJAds.Type.normal:
				// Uses the choice stored by the last ADReady call for the normal type. Any value
				// other than 1 or 2 shows nothing.
				switch (insertType) {
				case 1:
					ShowInsert (callback);
					break;
				case 2:
					ShowCustomInsert (callback);
					break;
				}
				break;
			case TJAds.Type.reward1:
				// The reward follows 结束, which comes from onVideoPlayComplete, not from the close
				// events.
				callback.Add(VELMENEX.DevKit.EventType.结束, ()=>{
					callback.Run(VELMENEX.DevKit.EventType.发放奖励);
				});

				ShowVideo(callback);
				break;
			case TJAds.Type.reward2:
				callback.Add(VELMENEX.DevKit.EventType.曝光, ()=>{
					callback.Run(VELMENEX.DevKit.EventType.发放奖励);
				});

				ShowSplash(callback);
				break;
			case TJAds.Type.reward3:
				callback.Add(VELMENEX.DevKit.EventType.关闭, ()=>{
					callback.Run(VELMENEX.DevKit.EventType.发放奖励);
				});

				// reward3 has no readiness check of its own, so the interstitial used is whichever
				// one the last normal check stored.
				switch (insertType) {
				case 1:
					ShowInsert (callback);
					break;
				case 2:
					ShowCustomInsert (callback);
					break;
				}
				break;
			}
		}

		public override void RemoveAD(TJAds.Param param, TJAds.Type type)
		{
			switch (type)
			{
			case TJAds.Type.banner:
				RemoveBanner ();
				break;
			}
		}

		void ShowBanner(CallbackInfo cbi, int gravity)
		{
			// Reports 曝光 immediately after asking Java to show the banner at the given gravity.
			jo.Call ("ShowBanner", gravity);
			if (cbi != null) {
				cbi.Run (VELMENEX.DevKit.EventType.曝光);
			}
		}

		void RemoveBanner()
		{
			jo.Call ("RemoveBanner");
		}

		void ShowInsert(CallbackInfo cbi)
		{
			insertCallback = cbi;
			jo.Call ("ShowInsert");
		}

		bool InsertReady()
		{
			return jo.Call<bool> ("InsertReady");
		}

		void ShowVideo(CallbackInfo cbi)
		{
			videoCallback = cbi;
			jo.Call ("ShowVideo");
		}

		bool VideoReady()
		{
			return jo.Call<bool> ("VideoReady");
		}

		void ShowSplash(CallbackInfo cbi)
		{
			splashCallback = cbi;
			jo.Call ("ShowSplash");
		}

		void ShowCustomInsert(CallbackInfo cbi)
		{
			customInsertCallback = cbi;
			jo.Call ("ShowCustomInsert");
		}

		bool CustomInsertReady()
		{
			return jo.Call<bool> ("CustomInsertReady");
		}

		void ShowCustomSplash(CallbackInfo cbi)
		{
			customSplashCallback = cbi;
			jo.Call ("ShowCustomSplash");
		}
	}
}

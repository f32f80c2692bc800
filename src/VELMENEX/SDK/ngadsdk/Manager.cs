/*
 * Adapts the ad interface to a native Android ad object that exists only on Android; elsewhere jo
 * stays null and ADReady reports nothing ready. Show requests store the CallbackInfo for their
 * kind and call into Java. Lowercase pipe-delimited events such as 'insert|onShowAd' or
 * 'video|onCompletedAd' are mapped onto those callbacks. Rewards are layered on by attaching
 * handlers to the cloned callback: video pays on completion, splash on display, interstitial on
 * close. Each kind keeps one callback slot, so a new show replaces the earlier listener.
 */
using UnityEngine;
using System;
using static TJIap;
using static TJApp;

namespace VELMENEX.SDK.ngadsdk
{	
	public class Manager : TJAds.Api
	{
		private AndroidJavaObject jo;
		private CallbackInfo bannerCallback;
		private CallbackInfo insertCallback;
		private CallbackInfo videoCallback;
		private CallbackInfo splashCallback;

		public override void OnInit()
		{
			RuntimePlatform platform = Application.platform;
			switch ( platform ) 
			{
			case RuntimePlatform.Android:
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.ngadsdk.Act"))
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

		public void ngadsdk_OnCallback(string str)
		{
			Debug.Log ("ngadsdk_OnCallback = " + str);
			string[] keyvalue = str.Split ('|');
			// Field 0 picks the ad kind and field 1 the event. Each run is guarded because a slot
			// stays null until that kind has been shown.
			string key = keyvalue [0];
			string v;
			
			switch (key)
			{
			case "insert":
				v = keyvalue [1];
				switch (v) {
				case "onShowAd":
					if (insertCallback != null)
					{
						insertCallback.Run(VELMENEX.DevKit.EventType.曝光);
					}
					break;

				case "onCloseAd":
					if (insertCallback != null)
					{
						insertCallback.Run(VELMENEX.DevKit.EventType.关闭);
					}
					break;
				}
				break;

			case "video":
				v = keyvalue [1];
				switch (v) 
				{
				case "onShowAd":
					if (videoCallback != null)
					{
						videoCallback.Run(VELMENEX.DevKit.EventType.曝光);
					}
					break;

				case "onCloseAd":
					if (videoCallback != null)
					{
						videoCallback.Run(VELMENEX.DevKit.EventType.关闭);
					}
					break;

				// onCompletedAd becomes 结束, which is where reward1 hangs its reward handler.
				case "onCompletedAd":
					if (videoCallback != null)
					{
						videoCallback.Run(VELMENEX.DevKit.EventType.结束);
					}
					break;
				}
				
				break;

			case "splash":
				v = keyvalue [1];
				switch (v) 
				{
				case "onShowAd":
				
					break;

				case "onCloseAd":
				
					break;

				case "onErrorAd":
				
					break;
				}
				
				break;
			}
		}

		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			// Off Android jo was never assigned, so this check keeps the calls below from
			// dereferencing null.
			if (jo == null) {
				return false;
			}

			switch (type)
			{
			case TJAds.Type.banner:
				return true;
			case TJAds.Type.normal:
				return InsertReady();
			case TJAds.Type.reward1:
				return VideoReady ();
			// reward2 and reward3 are never reported ready here, though ShowAD still handles them.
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
				ShowInsert(callback);
				break;
			case TJAds.Type.reward1:
				// The reward is tied to 结束, so it follows the onCompletedAd event rather than
				// onCloseAd.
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

				ShowInsert(callback);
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

		bool InsertReady()
		{
			return jo.Call<bool> ("InsertReady");
		}

		void RemoveBanner()
		{
			jo.Call ("CloseBanner");
		}

		void ShowBanner(CallbackInfo cbi, int gravity)
		{			
			// Reports 曝光 straight after the request, without waiting for a show event from Java.
			jo.Call ("ShowBanner", gravity);
			if (cbi != null) {
				cbi.Run (VELMENEX.DevKit.EventType.曝光);
			}
		}

		void ShowInsert(CallbackInfo cbi)
		{
			insertCallback = cbi;
			jo.Call ("ShowInsert");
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
			jo.Call ("showSplash");
		}
	}
}

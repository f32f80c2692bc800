/*
 * Bridges the game's ad interface to a native Android ad object. Readiness checks and show or
 * remove requests become calls on a Java instance. Event strings coming back are routed to the
 * CallbackInfo saved when each ad was shown. Interstitial, video and splash each keep one callback
 * slot, so a new show replaces the earlier listener and later events reach the newest one.
 * Rewarded types are built on ordinary ads by attaching extra handlers to a cloned callback before
 * showing. Setup starts from Start through DoInit.
 */
using UnityEngine;

namespace VELMENEX.SDK.MobgiAds
{	
	public class Manager : TJAds.Api
	{		
		private AndroidJavaObject jo;

		private CallbackInfo insertCallback;
		private CallbackInfo videoCallback;
		private CallbackInfo splashCallback;

		public override void OnInit()
		{
			// Reads the static instance field of the Java class. Every later call goes through jo,
			// so this must run before any other method.
			using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.MobgiAds.Act"))
			{
				jo = cls.GetStatic<AndroidJavaObject>("instance");
			}		
		}

		void Start()
		{
			DoInit ();
		}

		public void MobgiAds_OnCallback(string str)
		{
			Debug.Log ("MobgiAds_OnCallback = "+str);
			// The message has the form 'Kind|event'. For example, 'Video|onAdDisplayed' gives key
			// 'Video' and v 'onAdDisplayed'. Unknown kinds or events are ignored.
			string[] keyvalue = str.Split ('|');
			string key = keyvalue[0];
			string v;

			switch (key)
			{
			case "Insert":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdDismissed":
					insertCallback.Run(VELMENEX.DevKit.EventType.关闭);
					break;
				case "onAdDisplayed":
					insertCallback.Run(VELMENEX.DevKit.EventType.曝光);
					break;
				}
				break;

			case "Video":
				v = keyvalue [1];
				switch (v) 
				{
				// The reward runs before close, so listeners see 发放奖励 ahead of 关闭.
				case "onAdDismissed":
					videoCallback.Run (VELMENEX.DevKit.EventType.发放奖励);
					videoCallback.Run (VELMENEX.DevKit.EventType.关闭);
					break;

				case "onAdDisplayed":
					videoCallback.Run (VELMENEX.DevKit.EventType.曝光);
					break;
				}

				break;

			case "Splash":
				v = keyvalue [1];
				switch (v) 
				{
				case "onAdsDismissed":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.关闭);
					}

					break;

				case "onAdsPresent":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.曝光);
					}

					break;

				case "onAdsFailure":
					if (splashCallback != null)
					{
						splashCallback.Run(VELMENEX.DevKit.EventType.没有广告);
					}

					break;
				}

				break;
			}
		}

		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			// Banner and reward2 always report ready. Normal and reward3 both depend on the
			// interstitial. Any other type is false.
			switch (type)
			{
			case TJAds.Type.banner:
				return true;
			case TJAds.Type.normal:
				return InsertReady ();
			case TJAds.Type.reward1:
				return VideoReady ();
			case TJAds.Type.reward2:
				return true;
			case TJAds.Type.reward3:
				return InsertReady ();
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
				ShowVideo(callback);
				break;
			case TJAds.Type.reward2:
				// reward2 is built on the splash ad: the reward is granted as soon as the splash
				// reports 曝光.
				callback.Add(VELMENEX.DevKit.EventType.曝光, ()=>{
					callback.Run(VELMENEX.DevKit.EventType.发放奖励);
				});

				ShowSplash(callback);
				break;
			case TJAds.Type.reward3:
				// reward3 is built on the interstitial: the reward is granted when it reports 关闭.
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

		void RemoveBanner()
		{
			jo.Call ("RemoveBanner");
		}

		void ShowBanner(CallbackInfo cbi, int gravity)
		{
			// Gravity is the int value of param.place. 曝光 is reported right after the request,
			// without waiting for any event back.
			jo.Call ("ShowBanner", gravity);
			if (cbi != null) {
				cbi.Run (VELMENEX.DevKit.EventType.曝光);
			}
		}

		bool InsertReady()
		{
			return jo.Call<bool> ("InsertReady");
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
			jo.Call ("ShowSplash");
		}
	}
}

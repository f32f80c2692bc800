/*
 * Hands purchases to a native Android payment object and turns its numeric result code into reward
 * or no-reward events on the callback saved by the latest Purchase. The Java instance is fetched,
 * initialised and logged in only on Android; elsewhere jo stays null.
 */
using UnityEngine;
using System;
using static TJIap;

namespace VELMENEX.SDK.MzOfflineGameSDK
{	
	public class Manager : TJIap.Api
	{
		private AndroidJavaObject jo;

		private CallbackInfo purchaseCallback;

		public override void OnInit()
		{
			RuntimePlatform platform = Application.platform;
			switch ( platform ) 
			{
			case RuntimePlatform.Android:
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.MzOfflineGameSDK.Act"))
				{
					jo = cls.GetStatic<AndroidJavaObject>("instance");
				}

				jo.Call ("init");
				jo.Call ("login");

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

		public void MzOfflineGameSDK_OnCallback(string str)
		{
			Debug.Log ("MzOfflineGameSDK_OnCallback = " + str);

			string[] keyvalue = str.Split ('|');
			string errorCode = keyvalue [0];

			// The first pipe-separated field is the code. '0' grants the reward, '1' and '-1'
			// refuse it, and any other code runs nothing.
			switch (errorCode)
			{
			case "0":
				if (purchaseCallback != null)
				{
					purchaseCallback.Run(VELMENEX.DevKit.EventType.发放奖励);
				}
				break;
			case "1":
			case "-1":
				if (purchaseCallback != null)
				{
					purchaseCallback.Run(VELMENEX.DevKit.EventType.不发奖励);
				}
				break;
			}
		}

		public override void Purchase(TJIap.Param param)
		{
			purchaseCallback = param.cbi;
			// The price goes over as a string built by concatenation, followed by the name and the
			// description.
			jo.Call ("pay", param.product.price+"", param.product.name, param.product.description);
		}
	}
}

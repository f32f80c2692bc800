/*
 * Connects purchases and the quit request to a native Android payment object, on Android only.
 * Each result comes back as a reward or no-reward event on the callback stored by the most recent
 * Purchase.
 */
using UnityEngine;
using System;
using static TJIap;
using static TJApp;

namespace VELMENEX.SDK.QihooOfflineGame
{	
	public class Manager : TJIap.Api, TJApp.IQuit
	{
		private AndroidJavaObject jo;

		private CallbackInfo purchaseCallback;

		public override void OnInit()
		{
			RuntimePlatform platform = Application.platform;
			switch ( platform ) 
			{
			case RuntimePlatform.Android:
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.QihooOfflineGame.Act"))
				{
					jo = cls.GetStatic<AndroidJavaObject>("instance");
				}

				jo.Call ("Init", Application.productName, "player", SystemInfo.deviceUniqueIdentifier);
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

		public void QihooOfflineGame_OnCallback(string str)
		{
			Debug.Log ("QihooOfflineGame_OnCallback = " + str);
			string[] keyvalue = str.Split ('|');
			// Field 0 is not read. Field 1 names the operation and field 2 its outcome, so
			// 'x|pay|success' grants the reward, while fail, cancel and process all refuse it.
			string key = keyvalue [1];

			switch (key)
			{
			case "pay":
				string v2 = keyvalue [2];
				switch (v2) 
				{
				case "success":
					if (purchaseCallback != null) {
						purchaseCallback.Run(VELMENEX.DevKit.EventType.发放奖励);
					}
					break;
				case "fail":
				case "cancel":
				case "process":
					if (purchaseCallback != null) {
						purchaseCallback.Run(VELMENEX.DevKit.EventType.不发奖励);
					}
					break;
				}
				break;
			}
		}

		public override void Purchase(TJIap.Param param)
		{
			purchaseCallback = param.cbi;
			// A new Guid gives each request its own order id. The price is sent in hundredths:
			// 6.99 becomes 699. Rounding rather than a plain cast keeps a product that lands at
			// 698.9999 from turning into 698.
			jo.Call ("doSdkPay", Guid.NewGuid ().ToString (), (int)Math.Round(param.product.price*100), param.product.name);
		}

		public void Quit ()
		{
			jo.Call ("doSdkQuit");
		}
	}
}

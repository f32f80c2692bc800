/*
 * Follows the same payment bridge pattern for another native Android object. Purchases pass a
 * fresh order id, the price in hundredths, the name and the description. Results come back as
 * pipe-delimited strings that fire reward or no-reward on the stored callback. Quit forwards to
 * the Java exit method.
 */
using UnityEngine;
using System;
using static TJIap;
using static TJApp;

namespace VELMENEX.SDK.nearme.game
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
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.nearme.game.Act"))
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

		public void nearme_game_OnCallback(string str)
		{
			Debug.Log ("nearme_game_OnCallback = " + str);
			string[] keyvalue = str.Split ('|');
			// Only the 'doSinglePay' operation in field 1 is handled. In field 2, 'onSuccess'
			// grants the reward and 'onFailure' refuses it; any other outcome runs nothing.
			string key = keyvalue [1];

			switch (key)
			{
			case "doSinglePay":				
				string v2 = keyvalue [2];
				switch (v2) 
				{
				case "onSuccess":
					purchaseCallback.Run(VELMENEX.DevKit.EventType.发放奖励);
					break;

				case "onFailure":
					purchaseCallback.Run(VELMENEX.DevKit.EventType.不发奖励);
					break;
				}
				break;
			}
		}

		public override void Purchase(TJIap.Param param)
		{
			purchaseCallback = param.cbi;
			// Mathf.Round turns the price into whole hundredths, so 6.99 is sent as 699 even if
			// the product falls just below it.
			jo.Call ("DoSinglePay", Guid.NewGuid ().ToString (), (int)Mathf.Round(param.product.price*100), param.product.name, param.product.description);
		}

		public void Quit ()
		{
			jo.Call ("OnExit");
		}
	}
}

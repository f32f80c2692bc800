/*
 * Binds to the current activity, registers the result callback, initialises and logs in as a
 * guest. Pay sends the amount scaled by ten.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
	/// <summary>
	/// YYB pay.
	/// </summary>
	public class YYBPay:PayBase
	{
		public override void Init(params string[] key)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}

			jo.Call("setCallBack", "TJSDK", "OnPayResult");
			// init receives key[0] and a new ScreenCaptureHelper instance.
			jo.Call("init", key[0], new VELMENEX.DevKit.Android.ScreenCaptureHelper());
			OnLoginGame();
		}

		public override void OnLoginGame(){
			jo.Call("login_guest");
		}

		public override void OnSwitchAccount(){
			jo.Call("doSdkSwitchAccount");
		}

		public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
		{
			mMoneyAmount = moneyAmount;
			mProductName = productName;
			mProduceDesc = produceDesc;
			// The scale here is ten, not a hundred: "6" becomes "60", and any remaining fraction
			// is truncated.
			jo.Call("pay",((int)(float.Parse(moneyAmount) * 10)).ToString(),productName, produceDesc); 
			this.payCallBack = payCallBack;
		}
	}
}

/*
 * Binds to the current activity, registers TJSDK and OnPayResult, and logs in during Init. Login,
 * account switching and exit map to the doSdk Java calls.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 360支付
    /// </summary>
    public class QihooPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("doSdkLogin");
        }

        public override void OnSwitchAccount()
        {
            jo.Call("doSdkSwitchAccount");
        }

		public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
		{
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
			// The amount is sent as a string of whole cents: "6" becomes "600" and "0.5" becomes
			// "50". Any fraction left after multiplying is truncated.
			jo.Call("pay", ((int)(float.Parse(moneyAmount) * 100)).ToString(), productName, produceDesc);
			this.payCallBack = payCallBack;
		}

        public override void OnExitGame()
        {
            jo.Call("doSdkQuit");
        }
    }
}

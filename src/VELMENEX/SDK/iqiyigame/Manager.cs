/*
 * Drives an Android Java object through start-up, login and payment using a chain of callback
 * messages. A successful initPlatform message triggers Init and Login. The loginResult message
 * then sets a role and enters the game. Purchases keep only the latest CallbackInfo, which the
 * payment and leave messages answer.
 */
using System;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.IAP;
using UnityEngine;

namespace VELMENEX.SDK.iqiyigame
{
    public class Manager : TJIap.Api, TJApp.IQuit
    {
        void Start()
        {
            DoInit();
        }

        AndroidJavaObject jo;

        public override void OnInit()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        using(AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.iqiyigame.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Stored in PlayerPrefs under the namespace plus ".roleId", so the same role id survives
        /// restarts.
        /// </summary>
        string roleId
        {
            get { return PlayerPrefs.GetString(GetType().Namespace + ".roleId"); }
            set { PlayerPrefs.SetString(GetType().Namespace + ".roleId", value); }
        }

        public void iqiyigame_OnCallback(string str)
        {
            Debug.Log("iqiyigame_OnCallback = " + str);
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "initPlatform":
                    switch (strs[1])
                    {
                        case "onSuccess":
                            jo.Call("Init");
                            jo.Call("Login");
                            break;
                    }
                    break;
                case "loginResult":
                    // The first login creates and saves a GUID role id and asks the Java side to
                    // create the role; later logins reuse the saved id.
                    if (string.IsNullOrEmpty(roleId))
                    {
                        roleId = Guid.NewGuid().ToString();
                        jo.Call("CreateRole");
                    }
                    jo.Call("SetRole", roleId);
                    jo.Call("EnterGame");
                    jo.Call("SliderBar");
					break;
				case "paymentResult":
					switch (strs[1])
					{
						case "SUCCESSPAYMENT":
							purchaseCallback.Run(EventType.发放奖励);
							break;
						case "ERRORPAYMENT":
						case "PAYMENTMONEYERROR":
							purchaseCallback.Run(EventType.不发奖励);
							break;
					}
					break;
				case "leavePlatform":
					// Also sent after login and from the slider bar, with no purchase started.
					if (purchaseCallback != null) purchaseCallback.Run(EventType.不发奖励);
					break;
            }
        }

        CallbackInfo purchaseCallback;

		public override void Purchase(TJIap.Param param)
		{
			purchaseCallback = param.cbi;
            // The price is rounded to an int with Math.Round's default round-half-to-even rule;
            // for example, 4.5 becomes 4 and 5.5 becomes 6.
            jo.Call("Payment", Guid.NewGuid().ToString(), (int)Math.Round(param.product.price));
		}

        /// <summary>
        /// Quitting is done by logging out on the Java side.
        /// </summary>
        public void Quit()
        {
            jo.Call("Logout");
        }
    }
}

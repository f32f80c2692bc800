/*
 * Sends purchases to an Android Java object and passes the pay result back to the caller; it also
 * quits through that object for TJApp.IQuit. Only the latest purchase callback is kept. The reply
 * message is 'x|pay|onSuccess' or 'x|pay|onFail', and its first field is not read.
 */
using System;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.IAP;
using UnityEngine;

namespace VELMENEX.SDK.gionee.offline.gamesdk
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
                        using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.gionee.offline.gamesdk.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");
                        }
                        break;
                    }
            }
        }

        public void gionee_offline_gamesdk_OnCallback(string str)
        {
            Debug.Log("gionee_offline_gamesdk_OnCallback = " + str);
            var strs = str.Split('|');
            switch (strs[1])
            {
                case "pay":
                    switch (strs[2])
                    {
                        case "onSuccess":
                            purchaseCallback.Run(EventType.发放奖励);
                            break;
                        case "onFail":
                            purchaseCallback.Run(EventType.不发奖励);
                            break;
                    }
                    break;
            }
        }

        CallbackInfo purchaseCallback;

        /// <summary>
        /// Each purchase gets a new GUID as its order id, and the price is sent as text; for
        /// example, a price of 6 becomes "6".
        /// </summary>
        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
            jo.Call("Pay", Guid.NewGuid().ToString(), param.product.name, param.product.price + "");
        }

        /// <summary>
        /// Serves TJApp.IQuit by calling QuitGame on jo.
        /// </summary>
        public void Quit()
        {
            jo.Call("QuitGame");
        }
    }
}

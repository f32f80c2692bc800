/*
 * Forwards purchase requests to an Android pay object and reports each result to the requesting
 * CallbackInfo as a reward or no-reward event. On Android, OnInit creates the object, registers
 * TJ4399Pay_OnCallback by name and initialises it with GameKey, the app's product name and a
 * constant 1. Purchase records the callback and starts the payment.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJ4399Pay
{
    public class Manager : TJIap.Api
    {
        [Header("GameKey")]
        public string GameKey;

        AndroidJavaObject jo;

        CallbackInfo purchaseCallback;

        #region 生命
        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo = new AndroidJavaObject("com.m4399.pay.Main");
                jo.Call("setCallBack", "TJDK", "TJ4399Pay_OnCallback");
                jo.Call("init", GameKey, Application.productName, 1);
            }
        }
        #endregion

        #region 调试
        void Start()
        {
            DoInit();
        }
        #endregion

        #region 回调
        /// <summary>
        /// Status '0' runs 发放奖励, '1' and '-1' run 不发奖励, and other values are ignored. The stored
        /// callback stays in place after a result.
        /// </summary>
        public void TJ4399Pay_OnCallback(string str)
        {
            UnityEngine.Debug.Log("TJ4399Pay_OnCallback = " + str);

            string[] keys = str.Split('|');

            switch (keys[0])
            {
                case "0":
                    {
                        if (purchaseCallback != null)
                            purchaseCallback.Run(global::VELMENEX.DevKit.EventType.发放奖励);

                        break;
                    }
                case "1":
                case "-1":
                    {
                        if (purchaseCallback != null)
                            purchaseCallback.Run(global::VELMENEX.DevKit.EventType.不发奖励);

                        break;
                    }
            }
        }
        #endregion

        #region 接口
        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
            // The price is cast to int, which truncates: 6.9 is sent as "6" and 0.5 as "0".
            jo.Call("pay", ((int)param.product.price) + "", param.product.name);
        }
        #endregion
    }
}

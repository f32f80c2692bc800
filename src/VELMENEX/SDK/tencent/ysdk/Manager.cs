/*
 * Sends purchases to a Java singleton and turns its payment state messages into reward events. On
 * Android, OnInit takes the static instance and hands it a new ScreenCaptureHelper. Purchase
 * stores the callback and starts the payment, and tencent_ysdk_OnCallback reports the result to
 * that stored callback.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.tencent.ysdk
{
    public class Manager : TJIap.Api
    {
        AndroidJavaObject jo;

        CallbackInfo purchaseCallback;

        #region 生命
        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.tencent.ysdk.Act"))
                {
                    jo = cls.GetStatic<AndroidJavaObject>("instance");
                }

                jo.Call("SetScreenCapturer", new VELMENEX.DevKit.Android.ScreenCaptureHelper());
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
        /// Only a first field of exactly PAYSTATE_PAYSUCC grants the reward. Every other value,
        /// including a message with no '|', runs 不发奖励 on the same stored callback.
        /// </summary>
        public void tencent_ysdk_OnCallback(string str)
        {
            UnityEngine.Debug.Log("tencent_ysdk_OnCallback = " + str);

            string[] keys = str.Split('|');

            switch (keys[0])
            {
                case "PAYSTATE_PAYSUCC":
                    {
                        purchaseCallback.Run(global::VELMENEX.DevKit.EventType.发放奖励);

                        break;
                    }
                default:
                    {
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
            // Each call passes a fresh GUID string first, so no two purchases share it. The price
            // is scaled by 10 and truncated: 6.0 gives 60 and 0.99 gives 9.
            jo.Call("Pay", System.Guid.NewGuid().ToString(), (int)(param.product.price * 10), param.product.name, param.product.description);
        }
        #endregion
    }
}

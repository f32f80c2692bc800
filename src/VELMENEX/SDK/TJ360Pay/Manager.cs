/*
 * Sends purchase requests to the current Unity Android activity and converts its numeric status
 * messages into reward events. It also forwards game quit to that activity. OnInit must run first:
 * it fetches the activity, registers the callback target and starts the SDK login. Purchase then
 * remembers the request's CallbackInfo so that TJ360Pay_OnCallback can report the outcome to it.
 */
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJ360Pay
{
    public class Manager : TJIap.Api, TJApp.IQuit
    {
        AndroidJavaObject jo;

        CallbackInfo purchaseCallback;

        #region 生命
        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
                }

                jo.Call("setCallBack", "TJDK", "TJ360Pay_OnCallback");
                
                jo.Call("doSdkLogin");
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
        /// The first '|' field is a status. '0' runs 发放奖励, '1' or '-1' run 不发奖励, and any other
        /// value runs nothing. purchaseCallback is never cleared, so a repeated status reaches the
        /// most recent purchase again.
        /// </summary>
        public void TJ360Pay_OnCallback(string str)
        {
            UnityEngine.Debug.Log("TJ360Pay_OnCallback = " + str);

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
            // The price is scaled by 100, rounded and sent as a string: 6.5 becomes "650" and
            // 0.994 becomes "99".
            jo.Call("pay", Mathf.RoundToInt(param.product.price * 100) + "", param.product.name, param.product.description);
        }

        public void Quit()
        {
            jo.Call("doSdkQuit");
        }
        #endregion
    }
}

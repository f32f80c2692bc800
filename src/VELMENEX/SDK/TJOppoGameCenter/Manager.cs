/*
 * Handles in-app purchases and game exit through the current Unity activity on Android. OnInit
 * registers a UnityCallback wrapping TJOppoGameCenter_OnCallback with the activity. Results come
 * back as strings whose code before the first '|' is 0 for EventType.发放奖励, or 1 or -1 for
 * EventType.不发奖励.
 */
#pragma warning disable
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using System;
using EventType = VELMENEX.DevKit.EventType;
using VELMENEX.SDK.TJOppoGameCenter;

namespace VELMENEX.SDK.TJOppoGameCenter
{
	#region 生成代码，请勿修改
	#endregion

	public class Manager : TJIap.Api, TJApp.IQuit
	{
        public void Quit()
        {
            jo.Call("onExitGame");
        }

        AndroidJavaObject jo;

        public void TJOppoGameCenter_OnCallback(string str)
        {
            Debug.Log("TJOppoGameCenter_OnCallback = " + str);
            var str0 = str.Split('|')[0];
            switch (str0)
            {
                case "0":
                    if(purchaseCallback != null)   purchaseCallback.Run(EventType.发放奖励);
                    break;
                case "1":
                case "-1":
                    if(purchaseCallback != null)   purchaseCallback.Run(EventType.不发奖励);
                    break;
                }
        }

        CallbackInfo purchaseCallback = null;
        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
            // The price is sent as a whole number of hundredths, rounded: 6 becomes 600 and 0.99
            // becomes 99.
            jo.Call("pay", Mathf.RoundToInt(param.product.price * 100), param.product.name, param.product.description);
        }
#pragma warning restore

		#region 生成代码，请勿修改
		#endregion

		#region 通用功能
		public override void OnInit()
		{
			RuntimePlatform platform = Application.platform;
			{
				if (platform == RuntimePlatform.Android)
				{
					using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))  
					{
						jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					}
                    jo.Call("setCallBack", "TJDK", "TJOppoGameCenter_OnCallback_null");
                    // The UnityCallback object delivers results straight to
                    // TJOppoGameCenter_OnCallback; the name given to setCallBack above matches no
                    // method in this class.
                    jo.Call("setUnityCallBack", new UnityCallback(TJOppoGameCenter_OnCallback));
				}
			}
		}
		#endregion

		#region 私有方法
		void Start()
		{
			DoInit();
		}
		#endregion
    }
}

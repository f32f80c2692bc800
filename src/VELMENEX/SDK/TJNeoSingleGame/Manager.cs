/*
 * Runs in-app purchases through the current Unity activity on Android. The result code in each
 * callback string becomes EventType.发放奖励 or EventType.不发奖励 on the callbacks of the latest
 * Purchase. OnInit must run before Purchase, since it obtains the activity, registers
 * TJNeoSingleGame_OnCallback and initialises with AppId, AppKey and Secret.
 */
#pragma warning disable
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using System;
using EventType = VELMENEX.DevKit.EventType;
using VELMENEX.SDK.TJNeoSingleGame;

namespace VELMENEX.SDK.TJNeoSingleGame
{
	#region 生成代码，请勿修改
	#endregion

	public class Manager : TJIap.Api
	{
        public string AppId;
        public string AppKey;
        public string Secret;

        AndroidJavaObject jo;

        public void TJNeoSingleGame_OnCallback(string str)
        {
            Debug.Log("TJNeoSingleGame_OnCallback = " + str);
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
        /// <summary>
        /// Holds param.cbi of the latest purchase only; a result that arrives after a newer
        /// Purchase runs the newer callbacks.
        /// </summary>
        CallbackInfo purchaseCallback = null;
        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
            jo.Call("pay", param.product.price + "", param.product.name, param.product.description);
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
					// The using block disposes only the UnityPlayer class handle; the activity
					// reference in jo is kept for later calls.
					using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					}
                    jo.Call("setCallBack", "TJDK", "TJNeoSingleGame_OnCallback");
                    jo.Call("init", AppId, AppKey, Secret);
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

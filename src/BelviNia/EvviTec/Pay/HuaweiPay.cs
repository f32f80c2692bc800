/*
 * Payment wrapper that talks to the current Unity activity. Init passes seven keys and then logs
 * in immediately. OnPayResult parses a pipe-separated result and, on success, tells the Java side
 * to drop its cached request id before notifying the caller. It also handles a restore message
 * that PayBase does not.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 华为支付
    /// </summary>
    public class HuaweiPay:PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // jo is taken from UnityPlayer.currentActivity. Only the UnityPlayer class handle
                // is disposed; jo is kept.
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("init",key[0],key[1],key[2],key[3],key[4],key[5],key[6]);
            OnLoginGame();
        }

        /// <summary>
        /// 登录游戏
        /// </summary>
        public override void OnLoginGame()
        {
            jo.Call("loginGame");
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        public override void OnSwitchAccount()
        {
            jo.Call("showfloat");
        }

        /// <summary>
        /// 支付结果回调
        /// </summary>
        public override void OnPayResult(string result)
        {
            // The indexing implies these forms: "0|id", "1", "-1" or "restore|product|id". Any
            // other first field matches no branch and is ignored.
            string[] values = result.Split('|');
            if ("0" == values[0])
            {
                TJLog("支付成功");
                // The cached id is removed before the callback runs.
                jo.Call("removeCacheRequestId", values[1]);
                if (null != payCallBack)
                {
                    payCallBack.Invoke(true);
                    // The callback is cleared after use, so a repeated result cannot fire it a
                    // second time.
                    payCallBack = null;
                }
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount, mProductName);
            }
            else if ("1" == values[0])
            {
                TJLog("支付失败");
                if (null != payCallBack)
                {
                    payCallBack.Invoke(false);
                    payCallBack = null;
                }
            }
            else if ("-1" == values[0])
            {
                TJLog("支付取消");
                if (null != payCallBack)
                {
                    payCallBack.Invoke(false);
                    payCallBack = null;
                }
            }
            else if (values[0] == "restore")
            {
                // Only a product named exactly "20钻石" has its request id removed. Any other
                // restore message is ignored.
                if (values[1] == "20钻石")
                {
                    TJLog("恢复购买：" + values[1]);
                    jo.Call("removeCacheRequestId", values[2]);
                }
            }
        }
    }
}

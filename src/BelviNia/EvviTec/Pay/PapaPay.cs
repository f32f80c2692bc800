/*
 * Binds to the current activity, registers the result callback and logs in during Init. Pay sends
 * the amount with two decimals, so "6" goes out as "6.00". mMoneyAmount keeps the caller's
 * original string for reporting on success.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 啪啪变支付
    /// </summary>
    public class PapaPay:PayBase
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
            jo.Call("login");
        }
        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call("pay", float.Parse(moneyAmount).ToString("0.00"), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}

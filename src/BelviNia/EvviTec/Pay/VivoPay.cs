/*
 * Binds to the current activity, registers the result callback and initialises with three keys.
 * Pay normalises the amount to two decimals before sending it.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// Vivo支付
    /// </summary>
    public class VivoPay:PayBase
    {

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init",key[0],key[1],key[2]);
        }

        public enum PayType
        {
            board,
            weixin,
            alipay
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            // The reformatted amount is also what gets stored. An input of "6" is therefore both
            // sent and later reported as "6.00".
            mMoneyAmount = float.Parse(moneyAmount).ToString("0.00");
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call("pay", mMoneyAmount, productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}

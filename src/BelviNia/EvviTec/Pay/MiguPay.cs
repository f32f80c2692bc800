/*
 * Wraps com.migu.Main. Here Pay receives a billing index in place of a money amount, and exit goes
 * to the Java onExitGame.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 咪咕支付
    /// </summary>
    public class MiguPay : PayBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.migu.Main");
            jo.Call("init");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="billingIndex">计费点索引</param>
        /// <param name="payCallBack">支付回调函数</param>
        public override void Pay(string billingIndex, string productName, string produceDesc, Action<bool> payCallBack)
        {
            // The index is stored where other wrappers keep the price. A successful result
            // therefore passes the index to AnalyzePay as the money amount.
            mMoneyAmount = billingIndex;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The Java pay call always receives the fixed value 2 first, followed by the index.
            jo.Call("pay", 2, billingIndex);
            this.payCallBack = payCallBack;
        }


        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}

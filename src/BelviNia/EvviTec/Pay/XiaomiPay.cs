/*
 * Wraps com.mi.pay.Main. Init initialises it with two keys, registers the callback and logs in.
 * Pay sends only the amount, as an int.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 小米支付
    /// </summary>
    public class XiaomiPay:PayBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.mi.pay.Main");
			jo.Call("init", key[0], key[1]);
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
            // The amount must be a whole-number string: "6" sends 6, but "6.5" makes int.Parse
            // throw before the callback is stored.
            jo.Call("pay", int.Parse(mMoneyAmount));
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
    
}

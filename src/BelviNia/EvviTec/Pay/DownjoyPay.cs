/*
 * Drives payment through a newly built com.downjoy.pay.Main Java object rather than the current
 * activity; Init needs three keys.
 */
using UnityEngine;
using System;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class DownjoyPay : PayBase
    {
        

        public override void Init(params string[] key)
        {

            jo = new AndroidJavaObject("com.downjoy.pay.Main");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1], key[2]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<Boolean> payCallBack)
        {
            this.mMoneyAmount = moneyAmount;
            this.mProductName = productName;
            this.mProduceDesc = produceDesc;

            // Only the amount string reaches the native call; the name and description are just
            // stored on this object.
            jo.Call("pay", moneyAmount);
            this.payCallBack = payCallBack;
        }



    }
}

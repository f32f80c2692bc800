/*
 * Connects payment to the current Android activity. Init only looks up the activity and registers
 * the callback names, and Pay forwards the amount string unchanged with the name and description.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class BaiduPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<Boolean> payCallBack)
        {
            this.mMoneyAmount = moneyAmount;
            this.mProductName = productName;
            this.mProduceDesc = produceDesc;

            // The amount is passed as the caller's string with no conversion: "1.5" stays "1.5",
            // not 150.
            jo.Call("pay", moneyAmount, productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }


    }
}

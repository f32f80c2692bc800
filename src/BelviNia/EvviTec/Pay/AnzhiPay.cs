/*
 * Connects payment to the current Android activity. Init looks up the activity through
 * UnityPlayer, initialises it with two keys and registers the callback names. Pay sends the price
 * as an integer count of hundredths, together with the product name and description.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class AnzhiPay : PayBase
    {
       
        public override void Init(params string[] key)
        {


            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            // key must hold at least two entries, or indexing throws IndexOutOfRangeException.
            jo.Call("init", key[0], key[1]);
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<Boolean> payCallBack)
        {
            this.mMoneyAmount = moneyAmount;
            this.mProductName = productName;
            this.mProduceDesc = produceDesc;

            // The amount is parsed as a float, multiplied by 100 and truncated, so "1.5" becomes
            // 150.
            jo.Call("pay", (int)(float.Parse(moneyAmount) * 100), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

    }

}

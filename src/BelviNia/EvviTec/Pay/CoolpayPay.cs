/*
 * Connects payment and login to the current Android activity. Init takes three keys, and Pay sends
 * the amount as a string of integer hundredths.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class CoolpayPay : PayBase
    {

        /// <summary>
        /// Orientation codes, kept as string constants.
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key[2] goes through int.Parse, so a non-numeric value throws FormatException before
            // init reaches the activity.
            jo.Call("init", key[0], key[1], int.Parse(key[2]));
        }


        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<Boolean> payCallBack)
        {
            this.mMoneyAmount = moneyAmount;
            this.mProductName = productName;
            this.mProduceDesc = produceDesc;

            // "1.5" becomes 150 and is then sent as the string "150".
            jo.Call("pay", ((int)(float.Parse(moneyAmount) * 100)).ToString(), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

    }

}

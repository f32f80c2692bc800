/*
 * Binds to the current activity, registers the result callback and initialises with seven keys.
 * Pay sends a cents string and the name, and exit goes to onExitGame.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 三星支付
    /// </summary>
    public class SamsungPay:PayBase
    {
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
            // Needs seven keys, and key[5] must parse as an int, for example "1". Otherwise
            // int.Parse throws.
            jo.Call("init", key[0],key[1],key[2],key[3],key[4],int.Parse(key[5]),key[6]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // "6" is sent as "600". The description is stored but not passed to the Java call.
            jo.Call("pay",((int)(float.Parse(moneyAmount) * 100)).ToString(),productName); 
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}

/*
 * Connects payment and login to the current Android activity. Init registers the callback names,
 * passes six keys and then logs in straight away, so login is part of setup.
 */
using System; 
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class BilibiliPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key needs at least six entries; with fewer, indexing throws IndexOutOfRangeException
            // before login is reached.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], key[5]);
            OnLoginGame();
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

            // The amount goes over in hundredths, so "1.5" becomes 150.
            jo.Call("pay", (int)(float.Parse(moneyAmount) * 100), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

    }
}

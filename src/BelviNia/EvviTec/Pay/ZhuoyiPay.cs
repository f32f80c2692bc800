/*
 * Wraps com.zhuoyi.pay.Main, which is created once. Pay sends the amount as a cents string, so "6"
 * becomes "600".
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 卓易支付
    /// </summary>
    public class ZhuoyiPay:PayBase
    {
        public override void Init(params string[] key)
        {
			// Because of this null check, repeated Init calls keep the first Java object and
			// ignore any new keys.
			if(null == jo){
				jo = new AndroidJavaObject("com.zhuoyi.pay.Main");
				jo.Call("init", key[0], key[1]);
				jo.Call("setCallBack", "TJSDK", "OnPayResult");
			}
        }


		public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
		{
			mMoneyAmount = moneyAmount;
			mProductName = productName;
			mProduceDesc = produceDesc;
			jo.Call("pay", ((int)(float.Parse(moneyAmount) * 100)).ToString(), productName, produceDesc);
			this.payCallBack = payCallBack;
		}
    }
}

/*
 * Wraps com.m4399.pay.Main. Init needs three keys, and the third must be an integer string such as
 * "1". Pay stores all three values but sends only the amount and name. Results are handled by
 * PayBase.OnPayResult.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
	/// <summary>
	/// 4399 Pay
	/// </summary>
    public class M4399Pay:PayBase
    {
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
            public const string landscape_op = "8";
            public const string portrait_op = "9";
        }

		public override void Init(params string[] key)
		{
			jo = new AndroidJavaObject("com.m4399.pay.Main");
			jo.Call("init", key[0], key[1], int.Parse(key[2]));
		}

		public override void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
		{
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The description is only stored, never sent; the stored values are used later when
            // reporting a successful result.
            jo.Call("pay", moneyAmount, productName);
			this.payCallBack = payCallBack;
		}

		public override void OnPayResult(string result)
		{
			base.OnPayResult(result);
		}
	}
}

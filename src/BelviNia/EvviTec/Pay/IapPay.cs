/*
 * Creates com.iapppay.Main, passes keys 2 and 3 to setKey, then initialises with keys 0, 1, 4 and
 * 5. key[4] must parse as an int, for example "1".
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
	/// <summary>
	/// 9977接入汇
	/// </summary>
	public class IapPay:PayBase
	{
		public class Direction
		{
			public const string landscape = "0";
			public const string portrait = "1";
			public const string landscape_op = "6";
		}

		public override void Init(params string[] key)
		{
			jo = new AndroidJavaObject("com.iapppay.Main");
			jo.Call("setKey", key[2],key[3]);
			jo.Call("init", key[0],key[1],int.Parse(key[4]),key[5]);
		}
	}
}

/*
 * Creates com.x7pay.Main, initialises it with two keys and then registers the result callback.
 * Everything else is inherited.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
	/// <summary>
	/// x7支付
	/// </summary>
    public class X7Pay:PayBase
    {
        public override void Init(params string[] key)
        {
			jo = new AndroidJavaObject("com.x7pay.Main");
			jo.Call("init", key[0], key[1]);
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }
    }
}

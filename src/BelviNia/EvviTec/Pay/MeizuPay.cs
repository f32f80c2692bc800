/*
 * Binds to the current Unity activity, initialises it with three keys and logs in. Only after that
 * does it register TJSDK and OnPayResult as the result callback. Pay is inherited from PayBase.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 魅族支付
    /// </summary>
    public class MeizuPay:PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("init", key[0], key[1], key[2]);
            jo.Call("login");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }
    }
}

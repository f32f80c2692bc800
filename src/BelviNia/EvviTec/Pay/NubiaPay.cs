/*
 * Binds to the current Unity activity, registers TJSDK and OnPayResult as the result callback,
 * then initialises with three keys. Pay, OnPayResult and OnExitGame come from PayBase.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 中兴努比亚支付
    /// </summary>
    public class NubiaPay:PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0],key[1],key[2]);
        }
    }
}

/*
 * Binds to the current Android activity and registers the callback names; beyond that, it adds
 * only an exit-game call and has no Pay override.
 */
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.Pay
{
    public class CCPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

    }
}

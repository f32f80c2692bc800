/*
 * Binds to the current activity, registers the result callback, initialises with two keys and logs
 * in immediately. Direction holds orientation names as words, not numeric codes.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// UC支付
    /// </summary>
    public class UCPay:PayBase
    {
        public class Direction
        {
            public const string landscape = "landscape";
            public const string portrait = "portrait";
        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1]);
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}

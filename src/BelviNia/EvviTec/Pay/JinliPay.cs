/*
 * Binds to the current Unity activity and registers the names TJSDK and OnPayResult through
 * setCallBack. Pay and OnPayResult are inherited, and exit goes to the activity's onExitGame.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 金立支付
    /// </summary>
    public class JinliPay : PayBase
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

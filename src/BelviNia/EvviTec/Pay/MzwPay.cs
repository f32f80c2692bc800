/*
 * Binds to the current Unity activity and registers the result callback first. It then calls
 * initIncent with two keys and a fixed label, and logs in. Pay is inherited from PayBase.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    /// <summary>
    /// 拇指玩支付
    /// </summary>
    public class MzwPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("initIncent", key[0], key[1], "激励视频");
            OnLoginGame();
        }

        /// <summary>
        /// 登录游戏
        /// </summary>
        public override void OnLoginGame()
        {
            jo.Call("login");
        }
    }
}

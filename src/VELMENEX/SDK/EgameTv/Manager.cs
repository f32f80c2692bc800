/*
 * Bridges the EgameTv Java singleton, fetched in OnInit on Android: SubmitScore forwards a score
 * to it, and EgameTv_OnCallback logs each string reported back.
 */
using VELMENEX.DevKit;
using static TJIap;
using Game = VELMENEX.DevKit.Game;
using UnityEngine;

namespace VELMENEX.SDK.EgameTv
{
    public class Manager : Api
    {
        private AndroidJavaObject jo;

        public override void OnInit()
        {
            // jo is assigned only on Android. SubmitScore does nothing without it.
            if (Application.platform != RuntimePlatform.Android) return;

            using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.EgameTv.Act"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("instance");
            }
        }

        void Start()
        {
            DoInit();
        }

        public void EgameTv_OnCallback(string str)
        {
            Debug.Log("EgameTv_OnCallback = " + str);
            string[] ss = str.Split('|');
            string key = ss[0];
        }

        //========

        CallbackInfo purchaseCallback;
        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
        }

        public void SubmitScore(int score)
        {
            if (jo == null) return;
            // The score goes as the single element of an object array, which Call passes on as the
            // Java method's one argument.
            jo.Call("SubmitScore", new object[] { score });
        }
    }
}

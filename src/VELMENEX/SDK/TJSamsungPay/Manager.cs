/*
 * Runs in-app purchases on Android through the current Unity activity. OnInit fetches the
 * activity, registers the callback method, and initialises payment with the configured keys,
 * portrait orientation and channel. Purchase remembers the caller's callbacks and requests
 * payment. TJSamsungPay_OnCallback later maps the reported status to a reward or no-reward event
 * on those callbacks.
 */
using System;
using DG.Tweening;
using VELMENEX.DevKit;
using static TJApp;
using static TJIap;
using UnityEngine;

namespace VELMENEX.SDK.TJSamsungPay {
    public class Manager : Api, IQuit {
        class Direction
        {
            public const int landscape = 0;
            public const int portrait = 1;
        }

        public string AppId;
        public string PublicKey;
        public string PrivateKey;
        public string ClientId;
        public string ClientSecret;
        /// <summary>
        /// Only OnInit on Android assigns this; Purchase and Quit call it directly, so they require
        /// that initialisation.
        /// </summary>
        private AndroidJavaObject jo;

        public override void OnInit() {
            var platform = Application.platform;
            if (platform == RuntimePlatform.Android) {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                jo.Call("setCallBack", "TJDK", "TJSamsungPay_OnCallback");
                jo.Call("init", AppId, PublicKey, PrivateKey, ClientId, ClientSecret, Direction.portrait, TJApp.channel);
            }
        }

        private void Start() {
            this.DoInit();
        }

        private CallbackInfo purchaseCallback;

        public void TJSamsungPay_OnCallback(string str) {
            Debug.Log("TJSamsungPay_OnCallback = " + str);
            string[] arr = str.Split('|');
            // Status "0" grants the purchase, "1" and "-1" refuse it, and any other first field is
            // ignored.
            switch (arr[0]) {
                case "0":
                    if (purchaseCallback != null) purchaseCallback.Run(EventType.发放奖励);
                    break;
                case "1":
                case "-1":
                    if (purchaseCallback != null) purchaseCallback.Run(EventType.不发奖励);
                    break;
            }
        }

        public override void Purchase(Param param) {
            purchaseCallback = param.cbi;
            // The price is sent as a whole number of hundredths: a price of 0.99 times 100 rounds
            // to 99 and goes as "99", and 6 goes as "600".
            jo.Call("pay", Mathf.RoundToInt(param.product.price * 100) + "", param.product.name);
        }

        public void Quit()
        {
            jo.Call("onExitGame");
        }
    }
}

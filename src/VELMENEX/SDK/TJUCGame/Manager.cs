/*
 * Connects to a Java singleton on Android for login and payment. OnInit takes the class's static
 * instance, initialises it with the game id in portrait mode, and starts login. Purchase stores
 * the caller's callbacks and sends the price, name and description. TJUCGame_OnCallback maps
 * status "0" to a reward and "1" or "-1" to no reward.
 */
using System;
using DG.Tweening;
using VELMENEX.DevKit;
using static TJApp;
using static TJIap;
using UnityEngine;

namespace VELMENEX.SDK.TJUCGame {
    public class Manager : Api, IQuit {
        class Direction
        {
            public const string landscape = "landscape";
            public const string portrait = "portrait";
        }

        public string GameId;
        /// <summary>
        /// Assigned only by OnInit on Android; Purchase and Quit use it directly.
        /// </summary>
        private AndroidJavaObject jo;

        public override void OnInit() {
            var platform = Application.platform;
            if (platform == RuntimePlatform.Android) {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.uc.Act")) {
                    jo = jc.GetStatic<AndroidJavaObject>("instance");
                }
                jo.Call("init", GameId, Direction.portrait);
                jo.Call("login");
            }
        }

        private void Start() {
            this.DoInit();
        }

        private CallbackInfo purchaseCallback;

        public void TJUCGame_OnCallback(string str) {
            Debug.Log("TJUCGame_OnCallback = " + str);
            string[] arr = str.Split('|');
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
            // The price goes in its plain string form rather than scaled to hundredths, so a price
            // of 6 is sent as "6".
            jo.Call("pay", param.product.price + "", param.product.name, param.product.description);
        }

        public void Quit()
        {
            jo.Call("onExitGame");
        }
    }
}

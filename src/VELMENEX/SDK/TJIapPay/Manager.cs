/*
 * Sends purchases to an Android Java payment object and maps its result code back to the stored
 * purchase callback. OnInit builds the object and sets its keys with no configuration wait.
 * Purchase keeps param.cbi and calls pay, and TJIapPay_OnCallback then reads the code before the
 * first '|'.
 */
using ac = TJIap;
using t = System.Threading;
using h = VELMENEX.DevKit;
using s = Function;
using l = UnityEngine;
using a = UnityEngine.AndroidJavaClass;
using j = UnityEngine.AndroidJavaObject;
using sce = XLua.CSharpCallLuaAttribute;
using sysi = System.IO;
using uio = UnityEngine.iOS;
using ub = UnityEngine.Networking;

namespace VELMENEX.SDK.TJIapPay {
	
	public class Manager : ac.Api {
		private class Direction {
			public const int landscape = 0; // 0：横屏游戏。
			public const int portrait = 1; // 1：竖屏游戏
			public const int landscape_op = 6; // 6：横屏游戏（游戏中View需要180度旋转）
		}
		
		public string AppId = "";
		public string WaresId = "";
		public string CpId = "";
		public string PublicKey = "";
		public string PrivateKey = "";
		private j jo;

		
		private CallbackInfo purchaseCallback;
		public override void OnInit() {
			var platform = l.Application.platform;
			if(platform == l.RuntimePlatform.Android){
				jo = new j("com.iapppay.Main");
				jo.CallStatic("setCallBack", "TJDK", "TJIapPay_OnCallback");
				jo.Call("setKey", PublicKey, PrivateKey);
				// Direction.portrait is passed, so the payment side is set up for a portrait game.
				jo.Call("init", AppId, WaresId, Direction.portrait, CpId);
			}
		}
		
		void Start() {
			DoInit();
		}
		
		public void TJIapPay_OnCallback(string str) {
			l.Debug.Log("TJIapPay_OnCallback = " + str);
			var arr = str.Split('|');
			var type = arr[0];
			// Code "0" runs 发放奖励, "1" and "-1" both run 不发奖励, and any other code is ignored.
			switch(type) {
				case "0":{ // 支付
					if(purchaseCallback != null) {
						purchaseCallback.Run(h.EventType.发放奖励);
					}
					break;
				}
				case "1": { // 支付失败
					if(purchaseCallback != null) {
						purchaseCallback.Run(h.EventType.不发奖励);
					}
					break;
				}
				case "-1": { // 支付取消
					if(purchaseCallback != null) {
						purchaseCallback.Run(h.EventType.不发奖励);
					}
					break;
				}
			}
		}

		public override void Purchase(ac.Param param) {
			purchaseCallback = param.cbi;
			// The price is sent as text, so a price of 6 goes as "6".
			jo.Call("pay", param.product.price+"", param.product.name, param.product.description);
		}
	}
}

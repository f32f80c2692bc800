/*
 * Drives native-style insert and splash ads plus a banner through an Android Java object and turns
 * its text reports into callback events. OnInit first runs base.OnInit(), then waits for
 * configuration data and builds the object only on Android with ads open. Insert and splash shows
 * store their callback, reports arrive through TJGdtDynamic_OnCallback as "Kind|event", and
 * matching events run on the stored callback. reward1 grants the reward on splash exposure, while
 * reward3 grants it on insert close.
 */
using UnityEngine;

namespace VELMENEX.SDK.TJGdtNativeDynamic {
	
	public class Manager : TJAds.Api {
		public string AppId = "";
		public string BannerKey = "";
		public string SplashKey = "";
		public string InsertKey = "";
		private AndroidJavaObject jo;

		private CallbackInfo insertCallback;
		private CallbackInfo splashCallback;

		public override void OnInit() {
			// base.OnInit() runs before the configuration wait is queued.
			base.OnInit();
			TJCfg.WaitForData(()=>{
				if(TJCfg.adOpen) {
					var platform = Application.platform;
					if(platform == RuntimePlatform.Android){
						jo = new AndroidJavaObject("com.tja.dynamic.Main");
						jo.Call("initLoad");
						// The registered name matches this class's TJGdtDynamic_OnCallback below;
						// insert and splash are then set up through the native init calls.
						jo.Call("setCallBack", "TJDK", "TJGdtDynamic_OnCallback");
						jo.Call("init", AppId);
						jo.Call("initBanner", AppId, BannerKey, 0, 0);
						jo.Call("initNativeInsert", AppId, InsertKey);
						jo.Call("initNativeSplash", AppId, SplashKey);
					}
				}
			});
		}
		
		void Start() {
			DoInit();
		}
		
		public void TJGdtDynamic_OnCallback(string str) {
			Debug.Log("TJGdtDynamic_OnCallback = " + str);
			// For "k=Native|onADError", idx is 2 and the text becomes "Native|onADError"; a
			// missing '=' or one at the very end leaves it untouched.
			var idx = str.IndexOf('=') + 1;
			if(idx > 0 && idx<str.Length) {
				str = str.Substring(idx);
			}
			var arr = str.Split('|');
			var type = arr[0];
			// Reports are split on '|': arr[0] selects the ad kind and arr[1] the event, and
			// unknown values fall through without effect.
			switch(type) {
				case "Banner":{
					type = arr[1];
					switch(type) {
						case "onADReceive": { // 成功
							break;
						}
						case "onNoAD": { // 没有
							break;
						}
						case "onADExposure": { // 曝光
							break;
						}
						case "onADClicked": { // 点击
							break;
						}
						case "onADClosed": { // 关闭
							break;
						}
					}
					break;
				}
				case "Insert":{
					type = arr[1];
					switch(type) {
						case "onADReceive":
						case "onNoAD":
						case "onADOpened":
						case "onADExposure":
						case "onADClicked":
						{ // 成功 没有 打开 曝光 点击
							// Only onNoAD and onADExposure are forwarded to insertCallback; the
							// other grouped events are dropped here.
							if(type == "onNoAD") {
								if(insertCallback != null) {
									insertCallback.Run(VELMENEX.DevKit.EventType.没有广告);
								}
							} else if(type == "onADExposure") {
								if(insertCallback != null) {
									insertCallback.Run(VELMENEX.DevKit.EventType.曝光);
									// Clears the 曝光 entry once it has run, so a repeated exposure
									// report for this show does not repeat that handler.
									insertCallback.Set(VELMENEX.DevKit.EventType.曝光, null);
								}
							}
							break;
						}
						case "onADClosed": { // 关闭
							if(insertCallback != null) {
								insertCallback.Run(VELMENEX.DevKit.EventType.关闭);
							}
							break;
						}
					}
					break;
				}
				case "IncentInsert":{
					type = arr[1];
					switch(type) {
						case "onADReceive":
						case "onNoAD":
						case "onADOpened":
						case "onADExposure":
						case "onADClicked":
						{ // 成功 没有 打开 曝光 点击
							break;
						}
						case "onADClosed": { // 关闭
							break;
						}
					}
					break;
				}
				case "Splash":{
					type = arr[1];
					switch(type) {
						case "onADExposure": { // 曝光
							if(splashCallback != null) {
								// For reward1 this 曝光 is what leads to 发放奖励, through the handler
								// ShowAD added.
								splashCallback.Run(VELMENEX.DevKit.EventType.曝光);
							}
							break;
						}
						case "onADClicked": { // 点击
							break;
						}
						case "onADClosed": { // 关闭
							if(splashCallback != null) {
								splashCallback.Run(VELMENEX.DevKit.EventType.关闭);
							}
							break;
						}
						case "onNoAD": { // 没有
							if(splashCallback != null) {
								splashCallback.Run(VELMENEX.DevKit.EventType.没有广告);
							}
							break;
						}
					}
					break;
				}
				case "Native":{
					type = arr[1];
					switch(type) {
						case "onADReceive": { // 成功
							break;
						}
						case "onNoAD": { // 没有
							break;
						}
						case "onADOpened":
						case "onADExposure":
						case "onADClicked":
						case "onADClosed": { // 关闭
							break;
						}
						case "onADError": { // 错误
							break;
						}
					}
					break;
				}
			}
		}

		public override float AdsCounter(TJAds.Type type) {
			return TJAds.CfgRatio2Counter(type);
		}
		/// <summary>
		/// jo is null until the configuration callback has built it, so every type reports not
		/// ready before that; afterwards normal and reward3 ask isNativeInsertReady.
		/// </summary>
		public override bool ADReady(TJAds.Param param, TJAds.Type type) {
			if(jo == null) {
				return false;
			}
			switch(type) {
				case TJAds.Type.banner: { // 横幅广告  广告位：1102
				    return BannerReady();
				}
				case TJAds.Type.normal: { // 插页广告  广告位：9025
				    return InsertReady();
				}
				case TJAds.Type.reward1: { // 激励视频  广告位：30291
				    return SplashReady();
				}
				case TJAds.Type.reward2: { // 复活视频  广告位：8252
				    return false;
				}
				case TJAds.Type.reward3: { // 得宝箱视频  广告位：1665
				    return InsertReady();
				}
			}
			return false;
		}

		public override void ShowAD(TJAds.Param param, TJAds.Type type) {
			CallbackInfo callback = param.cbi.Clone();
			switch(type) {
				case TJAds.Type.banner: { // 横幅广告  广告位：1102
				    ShowBanner(callback);
					break;
				}
				case TJAds.Type.normal: { // 插页广告  广告位：9025
				    ShowInsert(callback);
					break;
				}
				case TJAds.Type.reward1: { // 激励视频  广告位：30291
				    // Unlike the insert path, reward1 grants on 曝光: when the splash reports
				    // onADExposure, Run(曝光) triggers this handler, which runs 发放奖励, and a later
				    // onADClosed runs only 关闭.
				    callback.Add(VELMENEX.DevKit.EventType.曝光, ()=>{
						callback.Run(VELMENEX.DevKit.EventType.发放奖励);
					});
				    ShowSplash(callback);
				    break;
				}
				case TJAds.Type.reward3: { // 得宝箱视频  广告位：1665
				    // reward3 grants the reward on 关闭, after the native insert reports onADClosed.
				    callback.Add(VELMENEX.DevKit.EventType.关闭, ()=>{
						callback.Run(VELMENEX.DevKit.EventType.发放奖励);
					});
				    ShowInsert(callback);
				    break;
				}
				case TJAds.Type.reward2: { // 复活视频  广告位：8252
				    break;
				}
			}
		}

		public override void RemoveAD(TJAds.Param param, TJAds.Type type) {
			switch(type) {
				case TJAds.Type.banner: { // 横幅广告  广告位：1102
				    RemoveBanner();
					break;
				}
			}
		}

		private bool BannerReady(){
			return true;
		}
		private bool InsertReady(){
			return jo.Call<bool>("isNativeInsertReady");
		}
        
		private void RemoveBanner(){
			jo.Call("closeBanner");
		}
		
		private void ShowBanner(CallbackInfo cbi){
			jo.Call("showBanner");
			if(cbi != null) {
				cbi.Run(VELMENEX.DevKit.EventType.曝光); // 在横幅显示时自动触发
			}
		}
		private void ShowInsert(CallbackInfo cbi){
			insertCallback = cbi;
			// Shows through showNativeInsert, the counterpart of the initNativeInsert setup.
			jo.Call("showNativeInsert");
		}
		private void ShowSplash(CallbackInfo cbi){
			splashCallback = cbi;
			jo.Call("showNativeSplash");
		}
		private bool SplashReady(){
			return true;
		}
	}
}

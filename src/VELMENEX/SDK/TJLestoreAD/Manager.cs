/*
 * Connects the game's ad requests to an Android Java object serving banner, insert and incent
 * video slots, and turns its "Kind|event" reports into events on stored callbacks. OnInit builds
 * the object at once on Android, with no configuration wait. ShowAD stores the insert or video
 * callback. Reward slots add a handler that runs 发放奖励 when a chosen event arrives: 结束 for the
 * video and 关闭 for the insert.
 */
using UnityEngine;

namespace VELMENEX.SDK.TJLestoreAD {
	
	public class Manager : TJAds.Api {
		public string BannerKey = "";
		public string InsertKey = "";
		public string VideoKey = "";
		private AndroidJavaObject jo;
		
		/// <summary>
		/// Each holds the callback of the latest show of its kind and is replaced by the next one.
		/// </summary>
		private CallbackInfo insertCallback;
		private CallbackInfo videoCallback;
		public override void OnInit() {
			var platform = Application.platform;
			if(platform == RuntimePlatform.Android){
				jo = new AndroidJavaObject("com.lenovo.Main");
				// The method name given here must match TJLestoreAD_OnCallback below.
				jo.Call("setCallBack", "TJDK", "TJLestoreAD_OnCallback");
				jo.Call("init");
				jo.Call("initBanner", BannerKey, 0, 0);
				jo.Call("initInsert", InsertKey);
				jo.Call("initIncent", VideoKey);
			}
		}
		
		void Start() {
			DoInit();
		}
		
		public void TJLestoreAD_OnCallback(string str) {
			Debug.Log("TJLestoreAD_OnCallback = " + str);
			// With "r=Incent|onADComplete", idx is 2 and the text becomes "Incent|onADComplete";
			// without '=' it is left whole.
			var idx = str.IndexOf('=') + 1;
			if(idx > 0 && idx<str.Length) {
				str = str.Substring(idx);
			}
			var arr = str.Split('|');
			var type = arr[0];
			switch(type) {
				// Banner events are all accepted and ignored.
				case "Banner":{
					type = arr[1];
					switch(type) {
						case "onADReceive":
						case "onNoAD":
						{ // 成功没有
							break;
						}
						case "onADExposure":
						{ // 曝光
							break;
						}
						case "onADClicked":
						{ // 点击
							break;
						}
						case "onADClosed":
						{ // 关闭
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
							// Only onNoAD and onADExposure reach insertCallback; the other three
							// events are dropped.
							if(type == "onNoAD") {
								if(insertCallback != null) {
									insertCallback.Run(VELMENEX.DevKit.EventType.没有广告);
								}
							} else if(type == "onADExposure") {
								if(insertCallback != null) {
									insertCallback.Run(VELMENEX.DevKit.EventType.曝光);
									// Nulls the 曝光 entry after running it, so repeated exposure
									// reports don't rerun that handler.
									insertCallback.Set(VELMENEX.DevKit.EventType.曝光, null);
								}
							}
							break;
						}
						case "onADClosed":
						{ // 关闭
							if(insertCallback != null) {
								insertCallback.Run(VELMENEX.DevKit.EventType.关闭);
							}
							break;
						}
					}
					break;
				}
				case "Incent":{
					type = arr[1];
					switch(type) {
						case "onADReceive": { // 加载成功
							break;
						}
						case "onNoAD":
						{ // 没有
							if(videoCallback != null) {
								videoCallback.Run(VELMENEX.DevKit.EventType.没有广告);
							}
							break;
						}
						// onADComplete runs 结束, which is the event ShowAD hooks to 发放奖励 for
						// reward1.
						case "onADComplete": { // 领奖成功
							if(videoCallback != null) {
								videoCallback.Run(VELMENEX.DevKit.EventType.结束);
							}
							break;
						}
						case "onADClicked": { // 点击
							break;
						}
						// 关闭 also comes for reward1 videos, but there only 结束 carries the reward.
						case "onADClosed": { // 关闭
							if(videoCallback != null){
								videoCallback.Run(VELMENEX.DevKit.EventType.关闭);
							}
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Readiness is fixed per type and never asks the Java side: banner, normal and reward3 are
		/// always ready, while reward1 and reward2 never are.
		/// </summary>
		public override bool ADReady(TJAds.Param param, TJAds.Type type) {
			switch(type) {
				case TJAds.Type.banner: { // 横幅广告  广告位：1102
				    return true;
				}
				case TJAds.Type.normal: { // 插页广告  广告位：9025
				    return true;
				}
				case TJAds.Type.reward1: { // 激励视频  广告位：30291
				    return false;
				}
				case TJAds.Type.reward2: { // 复活视频  广告位：8252
				    return false;
				}
				case TJAds.Type.reward3: { // 得宝箱视频  广告位：1665
				    return true;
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
				    // The reward is tied to 结束, which only the Incent onADComplete report raises;
				    // a close without onADComplete raises 关闭 alone.
				    callback.Add(VELMENEX.DevKit.EventType.结束, ()=>{
						callback.Run(VELMENEX.DevKit.EventType.发放奖励);
					});
				    ShowVideo(callback);
				    break;
				}
				case TJAds.Type.reward3: { // 得宝箱视频  广告位：1665
				    // reward3 reuses the insert slot and grants the reward on its 关闭 report.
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
			jo.Call("showInsert");
		}
		/// <summary>
		/// Stores the callback for Incent reports, then runs 曝光 right after showIncent without
		/// waiting for any report.
		/// </summary>
		private void ShowVideo(CallbackInfo cbi){
			videoCallback = cbi;

			jo.Call("showIncent");
			if(videoCallback != null) {
				videoCallback.Run(VELMENEX.DevKit.EventType.曝光); // 在视频展示时自动触发
			}
		}
		private bool VideoReady(){
			return jo.Call<bool>("isIncentReady");
		}
	}
}

/*
 * Starts the Android lockscreen module after configuration data arrives: only when ads are open
 * and that module is enabled is com.dtsea.Main created and given appKey.
 */
using VELMENEX.DevKit;
using UnityEngine;

namespace VELMENEX.SDK.TJDtsea {
	
	public class Manager : KBI<Manager> {
		public string appKey = "";
		private AndroidJavaObject jo;
		
		public override void OnInit() {
			TJCfg.WaitForData(()=>{
				if(TJCfg.adOpen) {
					if(TJCfg.GetModuleState(TJCfg.ModuleType.lockscreen)) {
						var platform = Application.platform;
						if(platform == RuntimePlatform.Android){
							jo = new AndroidJavaObject("com.dtsea.Main");
							jo.Call("init", appKey);
						}
					}
				}
			});
		}
		
		void Start() {
			DoInit();
		}
	}
}

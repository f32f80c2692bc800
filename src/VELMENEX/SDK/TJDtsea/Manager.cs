using t = System.Threading;
using h = VELMENEX.DevKit;
using s = Function;
using l = UnityEngine;
using a = UnityEngine.AndroidJavaClass;
using j = UnityEngine.AndroidJavaObject;
using sce = XLua.CSharpCallLuaAttribute;

namespace VELMENEX.SDK.TJDtsea {
	
	public class Manager : h.KBI<Manager> {
		public string appKey = "";
		private j jo;
		
		public override void OnInit() {
			TJCfg.WaitForData(()=>{
				if(TJCfg.adOpen) {
					if(TJCfg.GetModuleState(TJCfg.ModuleType.lockscreen)) {
						var platform = l.Application.platform;
						if(platform == l.RuntimePlatform.Android){
							jo = new j("com.dtsea.Main");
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

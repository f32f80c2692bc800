/*
 * Starts the native Android component with key, but only once TJCfg.WaitForData runs its action
 * and the config shows ads open and the wugan module enabled.
 */
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.SDK.TJMdwg;

namespace VELMENEX.SDK.TJMdwg
{   
	#region 生成代码，请勿修改
	#endregion

	public class Manager: KBI<Manager>
	{
        #region 可修改
        public string key;
        AndroidJavaObject jo;
        #endregion

        #region 生成代码，请勿修改
        #endregion

        #region 通用功能
        #endregion

        #region 私有方法
        void Start()
        {
            TJCfg.WaitForData(() =>
            {
                if (TJCfg.adOpen && TJCfg.GetModuleState(TJCfg.ModuleType.wugan))
                {
                    jo = new AndroidJavaObject("com.tj.mdwg.Main");
                    jo.Call("Init", key);
                }
            });
        }
		#endregion
    }
}

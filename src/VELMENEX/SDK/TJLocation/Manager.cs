/*
 * Receives remote configuration from a native Android plugin and copies it into the shared TJCfg
 * state. OnInit creates the plugin object, registers TJLocation_OnCallback by name on the TJDK
 * object and starts the plugin with appid. The plugin later answers with a string such as
 * config:{...}. The callback deserializes that JSON into the static config, applies its nested
 * ad-ratio and module-state lists through TJCfg, and sets adOpen. Only after all of that does it
 * set TJCfg.config and call TJCfg.WaitForData.
 */
using VELMENEX.DevKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;
using VELMENEX.SDK.TJLocation;

namespace VELMENEX.SDK.TJLocation
{   
	#region 生成代码，请勿修改
	#endregion

	public class Manager: TJCfg.Api
	{
#pragma warning restore
        public string appid;
        AndroidJavaObject jo;
		#region 生成代码，请勿修改
        class PromoData {
            public string promoName, promoState, showStyle, promoImgLinks, promoLink;
        }
 
        class ExtraData {
            public string adType, adRate;
        }
        
        class AliRedData {
            public string aliRedState, aliRedCode, aliRedImgLink;
        }

        class AdRateData {
            public string adType, adRate;
        }
        
        class ModuleStateData { public string type, state; }
        
        public class ConfigData
        {
            public string promoIntersRate, promos, extra, aliRed, adRate, moduleState, channelPromo, ad;
        }
        /// <summary>
        /// Static and shared by every instance; it stays null until the first config message
        /// arrives and is replaced by each later one.
        /// </summary>
        public static ConfigData config = null;
        #endregion


        #region 可修改
        //返回结果形式：Code:Content （Code:区分内容标识符,Content:字符串）
        public void TJLocation_OnCallback(string result)
        {
            Debug.Log("TJLocation_OnCallback = " + result);
            // Splits at the first colon: for config:{...} IndexOf gives 6, pos is 7 and cmd is
            // config. A result with no colon gives pos 0, and one ending in a colon gives pos
            // equal to Length; both are ignored.
            int pos = result.IndexOf(':') + 1;
            if (pos > 0 && pos < result.Length)
            {
                var cmd = result.Substring(0, pos - 1);
                switch (cmd)
                {
                    case "config":
                        {
                            result = result.Substring(pos);
                            Debug.Log("result = " + result);
                            config = JsonConvert.DeserializeObject<ConfigData>(result);
                            //ratio
                            if (config.adRate != null)
                            {
                                // adRate arrives as a JSON string nested inside the JSON, so it is
                                // deserialized a second time into its own list.
                                List<AdRateData> items = JsonConvert.DeserializeObject<List<AdRateData> >( config.adRate);
                                foreach (AdRateData item in items)
                                {
                                    // InvariantCulture makes a rate such as 0.5 parse the same on
                                    // devices whose locale uses a comma as the decimal separator.
                                    TJCfg.SetAdsRatio(item.adType, float.Parse(item.adRate, System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            //module
                            if (config.moduleState != null)
                            {
                                List<ModuleStateData> modules = JsonConvert.DeserializeObject<List<ModuleStateData> >(config.moduleState);
                                foreach (var item in modules)
                                {
                                    TJCfg.SetModuleState(item.type, item.state);
                                }
                            }
                            //ad
                            if (config.ad == "on")
                            {
                                TJCfg.adOpen = true;
                            }
                            // The flag is set only after the ratios, module states and adOpen
                            // above are applied, so nothing reads it as true before those values
                            // are in place.
                            TJCfg.config = true;
                            TJCfg.WaitForData(null);
                        }
                        break;
                }
            }
        }
        #endregion

        #region 通用功能
        public override void OnInit()
        {
            RuntimePlatform platform = Application.platform;
            {
                if (platform == RuntimePlatform.Android)
                {
                    jo = new AndroidJavaObject("com.location.Main");
                    // The string TJLocation_OnCallback must keep matching the public method name
                    // above, since the plugin is given only that name.
                    jo.CallStatic("setCallBack", "TJDK", "TJLocation_OnCallback");
                    jo.CallStatic("init", appid);
                }
            }
        }
        #endregion

        #region 私有方法
        void Start()
        {
            DoInit();
        }
        #endregion
    }
}
#pragma warning restore

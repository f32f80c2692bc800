/*
 * Loads the remote configuration and applies it to TJCfg. On Android it asks the Java object to
 * wait for data and, when the runnable fires, reads the Java result field. On any other platform
 * it fetches the configuration over HTTP. Either way the JSON goes to the callback, which applies
 * the settings, then sets TJCfg.config and calls TJCfg.WaitForData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.SDK.redsystem
{	
	public class Manager:TJCfg.Api
	{
		public string appid;

		AndroidJavaObject jo;

		public override void OnInit ()
		{
			RuntimePlatform platform = Application.platform;
			switch (platform)
			{
			case RuntimePlatform.Android:
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.sdk.redsystem.Act"))
				{
					jo = cls.GetStatic<AndroidJavaObject>("instance");
				}

				jo.Call("WaitForData", new AndroidJavaRunnable(()=>
				{
					redsystem_OnCallback(jo.Get<string>("result"));
				}));

				break;
			default:
				StartCoroutine (RequestTest ());
				break;
			}
		}

		IEnumerator RequestTest()
		{
			WWW www = new WWW ("http://console.example/redsystem/api/check?appId=YOUR_APP_ID&locationInfo=1&netType=wifi&version=1.0.0&&&appVersion="+Application.version);
			yield return www;

			// On an HTTP error the message is only logged, so the callback and its TJCfg updates
			// never run.
			if (string.IsNullOrEmpty (www.error))
			{
				redsystem_OnCallback (www.text);
			}
			else
			{
				Debug.LogError (www.error);
			}
			www.Dispose ();
		}

		void Start()
		{
			DoInit ();
		}

		/// <summary>
		/// Static, so the last parsed configuration is shared by all instances.
		/// </summary>
		static public ConfigData config;
		public void redsystem_OnCallback(string result)
		{
			Debug.Log ("redsystem_OnCallback = "+result);
			config = JsonConvert.DeserializeObject<ConfigData> (result);

			// adRate and moduleState are JSON arrays stored as strings inside the outer JSON, so
			// each is deserialised a second time.
			if (config.adRate != null)
			{
				List<AdRateData> dd = JsonConvert.DeserializeObject<List<AdRateData>> (config.adRate);
				for (int i = 0; i < dd.Count; i++)
				{
					AdRateData d = dd [i];
					// Invariant culture makes '0.5' parse the same on devices whose locale uses a
					// decimal comma. A non-numeric rate throws and ends the callback early.
					TJCfg.SetAdsRatio (d.adType, float.Parse(d.adRate, System.Globalization.CultureInfo.InvariantCulture));
				}
			}

			if (config.moduleState != null)
			{
				List<ModuleStateData> dd = JsonConvert.DeserializeObject<List<ModuleStateData>> (config.moduleState);
				for (int i = 0; i < dd.Count; i++)
				{
					ModuleStateData d = dd [i];
					TJCfg.SetModuleState (d.type, d.state);
				}
			}

			// Only 'on' changes adOpen; any other value leaves it as it was.
			if (config.ad == "on")
			{
				TJCfg.adOpen = true;
			}

			try
			{
				// A missing or non-numeric size throws and is swallowed below, and zero or
				// negative sizes are skipped. Only a positive number reaches the Java ViewHelper.
				int insertCloseButtonSize = int.Parse(config.customInsertCloseButtonSize);
				if (insertCloseButtonSize > 0)
				{
					using (AndroidJavaClass cls = new AndroidJavaClass("tj.tools.ViewHelper"))
					{
						cls.SetStatic<int>("customInsertCloseButtonSize", insertCloseButtonSize);
					}
				}
			}
			catch (Exception)
			{
			}					

			// This is set only after every value above has been applied.
			TJCfg.config = true;

			TJCfg.WaitForData (null);
		}

		public class ConfigData
		{
			public string promoIntersRate;
			public string promos;
			public string extra;
			public string aliRed;
			public string adRate;
			public string moduleState;
			public string channelPromo;

			public string customInsertCloseButtonSize;
			public string ad;
		}

		class PromoData
		{
			public string promoName;
			public string promoState;
			public string showStyle;

			public string promoImgLinks;
			public string promoLink;
		}

		class ExtraData
		{
			public string adType;
			public string adRate;
		}

		class AliRedData
		{
			public string aliRedState;
			public string aliRedCode;
			public string aliRedImgLink;
		}

		class AdRateData
		{
			public string adType;
			public string adRate;
		}

		class ModuleStateData
		{
			public string type;
			public string state;
		}
	}
}

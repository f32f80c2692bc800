/*
 * Holds ad ratios and module states, with defaults for keys never set, and defers queued actions
 * until configuration data is ready.
 */
using System;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;

public static class TJCfg
{
	public class Api : KBI<Api>
	{
	}

	public enum ModuleType
	{
		hutui,
		wugan,
		lockscreen,
		gdt,
		yixin
	}

	public static bool config = false;

	public static bool adOpen = false;

	private static Dictionary<string, float> adsRatios = new Dictionary<string, float>();

	private static Dictionary<string, string> moduleStates = new Dictionary<string, string>();

	private static List<Action> waitForDataList = new List<Action>();

	public static float GetAdsRatio(string type)
	{
		if (adsRatios.ContainsKey(type))
		{
			return adsRatios[type];
		}
		// Default for unknown types. Through TJAds.Ratio2Counter, 0.5 gives a counter of
		// 1/(1-0.5)-1 = 1.
		return 0.5f;
	}

	public static void SetAdsRatio(string type, float ratio)
	{
		adsRatios[type] = Mathf.Clamp01(ratio);
	}

	public static bool GetModuleState(ModuleType type)
	{
		return GetModuleState(type.ToString());
	}

	public static bool GetModuleState(string type)
	{
		if (moduleStates.ContainsKey(type))
		{
			// Any state other than exactly "off" counts as on, and an unknown module is on.
			return moduleStates[type] != "off";
		}
		return true;
	}

	public static void SetModuleState(string type, string state)
	{
		moduleStates[type] = state;
	}

	public static void WaitForData(Action action)
	{
		lock (waitForDataList)
		{
			if (action != null)
			{
				waitForDataList.Add(action);
			}
			Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
			// Queued actions run only once config is true or no Api components exist. Otherwise
			// they wait for a later call, which can pass null just to retry the flush.
			if (config || componentsWithInit.Length < 1)
			{
				foreach (Action waitForData in waitForDataList)
				{
					try
					{
						waitForData();
					}
					catch (Exception exception)
					{
						Debug.LogException(exception);
					}
				}
				waitForDataList.Clear();
			}
		}
	}
}

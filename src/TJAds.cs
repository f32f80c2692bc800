/*
 * Chooses among Api ad components and shows banner, normal or reward ads. ReadyAds collects the
 * ready components, each with a count kept per type and component. ShowAds sorts them lowest count
 * first, and QueueShowAd tries them in turn, falling back to the next one when a component reports
 * EventType.没有广告; the caller's handler for that event runs only when none are left. Each exposure
 * raises the shown component's count by its counter, so components with larger counters are picked
 * less often.
 */
using System;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;

public static class TJAds
{
	public class Param
	{
		public string id;

		public Place place;

		public CallbackInfo cbi = new CallbackInfo();

		public bool extraAd = true;

		public bool template = true;
	}

	public enum Place
	{
		LEFT = 3,
		RIGHT = 5,
		CENTER = 0x11,
		TOP = 0x30,
		BOTTOM = 0x50
	}

	public enum Type
	{
		banner,
		normal,
		reward1,
		reward2,
		reward3
	}

	public class Api : KBI<Api>
	{
		public virtual float AdsCounter(Type type)
		{
			return 1f;
		}

		public virtual bool ADReady(Param param, Type type)
		{
			return false;
		}

		public virtual void ShowAD(Param param, Type type)
		{
		}

		public virtual void RemoveAD(Param param, Type type)
		{
		}
	}

	private class AdsCount
	{
		private string type;

		public Api ads;

		public float count
		{
			get
			{
				// Counts live in the static AdsDic under "type:instanceID", so they persist across
				// calls. An unseen key reads as 0.
				string key = type + ":" + ads.GetInstanceID();
				if (AdsDic.ContainsKey(key))
				{
					return AdsDic[key];
				}
				return 0f;
			}
			set
			{
				string key = type + ":" + ads.GetInstanceID();
				AdsDic[key] = value;
			}
		}

		public AdsCount(string type, Api ads)
		{
			this.type = type;
			this.ads = ads;
		}
	}

	private static Api lastBannerApi;

	private static Dictionary<string, float> AdsDic = new Dictionary<string, float>();

	private static CallbackInfo wakeUpActions = new CallbackInfo();

	/// <summary>
	/// Stored in PlayerPrefs as a string and defaults to true. When false, banner and normal ads
	/// are skipped, while reward ads still show.
	/// </summary>
	public static bool freeAd
	{
		get
		{
			return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString));
		}
		set
		{
			PlayerPrefs.SetString("TJAds.freeAd", value.ToString());
		}
	}

	public static float CfgRatio2Counter(Type type)
	{
		return Ratio2Counter(TJCfg.GetAdsRatio(type.ToString()));
	}

	/// <summary>
	/// Turns a show ratio into a counter: a ratio of 0.5 gives 1, 0.75 gives 1/0.25-1 = 3, and 0
	/// gives 0. A ratio of 1 or more gives -1.
	/// </summary>
	public static float Ratio2Counter(float ratio)
	{
		ratio = Mathf.Clamp01(ratio);
		if (ratio < 1f)
		{
			return 1f / (1f - ratio) - 1f;
		}
		return -1f;
	}

	private static List<AdsCount> ReadyAds(Param param, Type type)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		List<AdsCount> list = new List<AdsCount>();
		foreach (Api api in componentsWithInit)
		{
			bool ready = api.ADReady(param, type);
			Debug.LogWarning(api.GetType() + " ready = " + ready);
			if (ready)
			{
				AdsCount adsCount = new AdsCount(type.ToString(), api);
				float counter = api.AdsCounter(type);
				// A counter of 0 pins the count at -1 so this component sorts first, and a counter
				// of -1 pins it at 999 so it sorts late. Other counters keep the stored count.
				if (counter == 0f)
				{
					adsCount.count = -1f;
				}
				if (counter == -1f)
				{
					adsCount.count = 999f;
				}
				list.Add(adsCount);
			}
		}
		return list;
	}

	private static void ShowAds(Param param, Type type)
	{
		if ((type == Type.banner || type == Type.normal) && !freeAd)
		{
			Debug.Log("freeAd = " + freeAd);
			return;
		}
		List<AdsCount> list = ReadyAds(param, type);
		list.Sort((AdsCount a, AdsCount b) => (a.count > b.count) ? 1 : ((a.count < b.count) ? -1 : 0));
		foreach (AdsCount item in list)
		{
			Debug.LogWarning(item.ads.GetType() + " = " + item.count);
		}
		QueueShowAd(list, param, type);
	}

	private static void QueueShowAd(List<AdsCount> readies, Param param, Type type)
	{
		if (readies.Count > 0)
		{
			AdsCount ac = readies[0];
			readies.RemoveAt(0);
			// Snapshot of the callbacks taken before the exposure and fallback handlers below are
			// attached. The fallback restores it, so the next provider starts clean and the
			// caller's own EventType.没有广告 handler is kept.
			CallbackInfo callback = param.cbi.Clone();
			param.cbi.Add(VELMENEX.DevKit.EventType.曝光, delegate
			{
				float counter = ac.ads.AdsCounter(type);
				// A negative counter adds 999. For example, with counters 1 and 3, three exposures
				// each leave counts of 3 and 9, so the first component is tried first next time.
				ac.count += ((counter < 0f) ? 999f : counter);
				Debug.LogWarning(ac.ads.GetType() + " 曝光 counter = " + counter);
			});
			param.cbi.Set(VELMENEX.DevKit.EventType.没有广告, delegate
			{
				param.cbi = callback;
				QueueShowAd(readies, param, type);
			});
			Debug.LogWarning(ac.ads.GetType() + " show ad");
			if (type == Type.banner)
			{
				lastBannerApi = ac.ads;
			}
			ac.ads.ShowAD(param, type);
		}
		else
		{
			Debug.LogWarning(type.ToString() + " no ads");
			// When the list is empty, param.cbi holds the caller's callbacks, either the originals
			// or the restored snapshot. This therefore runs the caller's handler for
			// EventType.没有广告.
			param.cbi.Run(VELMENEX.DevKit.EventType.没有广告);
		}
	}

	public static void ShowBanner()
	{
		ShowBanner(new Param());
	}

	public static void ShowBanner(Param param)
	{
		Debug.LogWarning("TJAds.ShowBanner");
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			RemoveBanner(param);
			ShowAds(param, Type.banner);
			break;
		}
	}

	public static void RemoveBanner()
	{
		RemoveBanner(new Param
		{
			place = (Place)((int)Place.BOTTOM | 1)
		});
	}

	public static void RemoveBanner(Param param)
	{
		Debug.LogWarning("TJAds.RemoveBanner");
		if (lastBannerApi != null)
		{
			lastBannerApi.RemoveAD(param, Type.banner);
			lastBannerApi = null;
		}
	}

	public static bool NormalReady()
	{
		return NormalReady(new Param());
	}

	public static bool NormalReady(Param param)
	{
		return ReadyAds(param, Type.normal).Count > 0;
	}

	public static void ShowNormal()
	{
		ShowNormal(new Param());
	}

	public static void ShowNormal(Param param)
	{
		Debug.LogWarning("TJAds.ShowNormal");
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			ShowAds(param, Type.normal);
			break;
		}
	}

	public static bool RewardReady()
	{
		return RewardReady(new Param());
	}

	public static bool RewardReady(Param param)
	{
		// Checks reward1, reward2 and reward3 in order and stops at the first that has a ready
		// component.
		if (ReadyAds(param, Type.reward1).Count <= 0 && ReadyAds(param, Type.reward2).Count <= 0)
		{
			return ReadyAds(param, Type.reward3).Count > 0;
		}
		return true;
	}

	public static void ShowReward()
	{
		ShowReward(new Param());
	}

	public static void ShowReward(Param param)
	{
		Debug.LogWarning("TJAds.ShowReward");
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
		{
			CallbackInfo callback = param.cbi.Clone();
			if (param.extraAd)
			{
				param.cbi.Add(VELMENEX.DevKit.EventType.关闭, delegate
				{
					ShowNormal();
				});
			}
			// Chains the tiers: if no reward1 ad shows, this handler tries reward2, whose own
			// handler tries reward3. Only after all three fail does the snapshot taken above run
			// the caller's EventType.没有广告 handler.
			param.cbi.Set(VELMENEX.DevKit.EventType.没有广告, delegate
			{
				param.cbi.Set(VELMENEX.DevKit.EventType.没有广告, delegate
				{
					param.cbi.Set(VELMENEX.DevKit.EventType.没有广告, delegate
					{
						callback.Run(VELMENEX.DevKit.EventType.没有广告);
					});
					ShowAds(param, Type.reward3);
				});
				ShowAds(param, Type.reward2);
			});
			ShowAds(param, Type.reward1);
			break;
		}
		default:
			// Off Android and iOS, no ad is shown and the EventType.发放奖励 handlers run at once.
			param.cbi.Run(VELMENEX.DevKit.EventType.发放奖励);
			break;
		}
	}

	public static void OnWakeUp()
	{
		wakeUpActions.Run(0);
	}

	public static void RegisterWakeUpAction(Action action)
	{
		wakeUpActions.Add(0, action);
	}
}

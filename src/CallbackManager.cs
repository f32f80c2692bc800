/*
 * Keeps CallbackInfo objects in a static table under generated string ids, so code that holds only
 * the id can fetch them again with Get.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallbackManager : MonoBehaviour
{
	private class CallbackData
	{
		public CallbackInfo callbackInfo;

		public float createTime;

		public CallbackData(CallbackInfo cbi)
		{
			createTime = Time.unscaledTime;
			callbackInfo = cbi;
			if (callbackInfo == null)
			{
				callbackInfo = new CallbackInfo();
			}
		}
	}

	/// <summary>
	/// Age in seconds of unscaled time after which Set drops an entry. Get does not check age, so
	/// an old entry stays readable until the next Set.
	/// </summary>
	private const float LifeTime = 300f;

	private static Hashtable Callbacks = new Hashtable();

	public static string Set(CallbackInfo cbi)
	{
		List<object> list = new List<object>();
		foreach (DictionaryEntry callback in Callbacks)
		{
			if (!(callback.Value is CallbackData { createTime: var createTime }) || !(Time.unscaledTime - createTime > LifeTime))
			{
				continue;
			}
			list.Add(callback.Key);
		}
		foreach (object item in list)
		{
			Callbacks.Remove(item);
		}
		CallbackData callbackData = new CallbackData(cbi);
		string key = "id" + callbackData.GetHashCode();
		Callbacks[key] = callbackData;
		return key;
	}

	public static CallbackInfo Get(string key)
	{
		object entry = Callbacks[key];
		if (entry is CallbackData)
		{
			return (entry as CallbackData).callbackInfo;
		}
		// An unknown id gets a fresh, empty CallbackInfo, so Run on it does nothing.
		return new CallbackInfo();
	}
}

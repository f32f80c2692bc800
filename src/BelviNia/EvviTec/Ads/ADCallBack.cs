/*
 * Stores callback sets in a static table under a string key built from each set's hash code. The
 * caller keeps the key, later fetches the set, and fires the Action registered for an event key;
 * each action fires at most once, because Run removes it before calling it.
 */
using System;
using System.Collections;

namespace BelviNia.EvviTec.Ads
{
	//CallBack的管理类
	public class ADCallBackManager
	{

		private static Hashtable CallBacks = new Hashtable();
		public static string Set(ADCallBack cbi)
		{
			if (cbi == null)
			{
				cbi = new ADCallBack();
			}
			string key = "id" + cbi.GetHashCode();
			CallBacks[key] = cbi;
			return key;
		}
		public static ADCallBack Get(string key, bool clear = false)
		{
			ADCallBack cb = (ADCallBack)CallBacks[key];
			if (clear)
			{
				CallBacks.Remove(key);
			}
			// An unknown or already-cleared key yields a fresh empty set, so calling Run on the
			// result does nothing instead of failing.
			if (cb == null)
			{
				cb = new ADCallBack();
			}
			return cb;
		}
	}
	//广告回调类
	public class ADCallBack
	{
		public Hashtable callbacks = new Hashtable();
		public void Set(object key, Action value)
		{
			callbacks[key] = value;
		}
		public Action Get(object key)
		{
			return (Action)callbacks[key];
		}
		public void Add(object key, Action value)
		{
			Set(key, Get(key) + value);
		}

		public void Run(object key)
		{
			Action act = (Action)callbacks[key];
			callbacks.Remove(key);
			if (act != null)
			{
				act();
			}
		}
	}
}

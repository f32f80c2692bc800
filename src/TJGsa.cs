/*
 * Forwards events, event begin and end, and level start, finish and fail reports to every Api
 * component returned by TJDK.GetComponentsWithInit. Each report is a Param carrying an id and a
 * string dictionary. Each static method loops over the components and wraps each call in its own
 * try/catch, so an exception from one component is logged and the others still receive the call.
 */
using System;
using System.Collections.Generic;
using VELMENEX.DevKit;
using UnityEngine;

public static class TJGsa
{
	public class Param
	{
		public string id;

		/// <summary>
		/// Extra string key-value pairs, passed along unchanged to each component.
		/// </summary>
		public Dictionary<string, string> dic = new Dictionary<string, string>();
	}

	/// <summary>
	/// Base class whose virtual methods are all empty, so a component overrides only the calls it
	/// handles and ignores the rest.
	/// </summary>
	public class Api : KBI<Api>
	{
		public virtual void Event(Param param)
		{
		}

		public virtual void EventBegin(Param param)
		{
		}

		public virtual void EventEnd(Param param)
		{
		}

		public virtual void LevelStart(Param param)
		{
		}

		public virtual void LevelFinish(Param param)
		{
		}

		public virtual void LevelFail(Param param)
		{
		}
	}

	public static void Event(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		// With no components the loop is empty and the call does nothing.
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.Event(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public static void EventBegin(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.EventBegin(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public static void EventEnd(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.EventEnd(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public static void LevelStart(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.LevelStart(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public static void LevelFinish(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.LevelFinish(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public static void LevelFail(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		foreach (Api api in componentsWithInit)
		{
			try
			{
				api.LevelFail(param);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}
}

/*
 * Routes purchase, query and consume requests only to the first Api component from
 * TJDK.GetComponentsWithInit, and any further components are ignored. With no components the
 * request does nothing, so no callbacks in the Param's CallbackInfo run.
 */
using System;
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game;

public static class TJIap
{
	public class Param
	{
		public CallbackInfo cbi = new CallbackInfo();

		public VELMENEX.DevKit.Game.IAP.Data product = new VELMENEX.DevKit.Game.IAP.Data();

		public Order order = new Order();
	}

	public class Order
	{
		public string id;

		public DateTime date;
	}

	/// <summary>
	/// Virtual methods are empty by default, so a component that does not override one silently
	/// drops that request.
	/// </summary>
	public class Api : KBI<Api>
	{
		public virtual void Purchase(Param param)
		{
		}

		public virtual void Consume(Param param)
		{
		}

		public virtual void QueryAll(Param param)
		{
		}
	}

	public static void Purchase(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		if (componentsWithInit.Length != 0)
		{
			componentsWithInit[0].Purchase(param);
		}
	}

	public static void QueryAll(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		if (componentsWithInit.Length != 0)
		{
			componentsWithInit[0].QueryAll(param);
		}
	}

	public static void Consume(Param param)
	{
		Api[] componentsWithInit = TJDK.GetComponentsWithInit<Api>();
		if (componentsWithInit.Length != 0)
		{
			componentsWithInit[0].Consume(param);
		}
	}
}

/*
 * Stores callbacks grouped by argument count: five Hashtables hold delegates taking zero to four
 * arguments, each keyed by any object. Set replaces the delegate under a key, Add chains another
 * onto it, and Run invokes every chained handler in order, logging any handler's exception and
 * then going on with the next. Clone gives an independent copy, so callers can take a snapshot
 * before adding temporary handlers and put it back later.
 */
using System;
using System.Collections;
using UnityEngine;

public class CallbackInfo
{
	/// <summary>
	/// Holds delegates with no arguments; callbacks1 to callbacks4 hold those taking one to four. A
	/// key in one table is unrelated to the same key in another.
	/// </summary>
	private Hashtable callbacks = new Hashtable();

	private Hashtable callbacks1 = new Hashtable();

	private Hashtable callbacks2 = new Hashtable();

	private Hashtable callbacks3 = new Hashtable();

	private Hashtable callbacks4 = new Hashtable();

	/// <summary>
	/// Hashtable.Clone is shallow, but delegates are immutable and every change replaces a table
	/// entry. A Set or Add on the copy therefore never shows in the original, and the reverse holds
	/// too.
	/// </summary>
	public CallbackInfo Clone()
	{
		return new CallbackInfo
		{
			callbacks = (callbacks.Clone() as Hashtable),
			callbacks1 = (callbacks1.Clone() as Hashtable),
			callbacks2 = (callbacks2.Clone() as Hashtable),
			callbacks3 = (callbacks3.Clone() as Hashtable),
			callbacks4 = (callbacks4.Clone() as Hashtable)
		};
	}

	public Action Get(object key)
	{
		// Hashtable rejects null keys, so a lookup, like a Set, treats null as the empty string.
		if (key == null)
		{
			key = string.Empty;
		}
		return callbacks[key] as Action;
	}

	/// <summary>
	/// Keys match by Equals, so a boxed enum value and an int with the same number are different
	/// keys.
	/// </summary>
	public void Set(object key, Action value)
	{
		callbacks[key ?? string.Empty] = value;
	}

	public void Add(object key, Action value)
	{
		// Delegate.Combine treats a null first argument as empty, so the first Add stores value
		// alone. Adding the same delegate twice makes it run twice.
		Set(key, (Action)Delegate.Combine(Get(key), value));
	}

	public void Run(object key)
	{
		// GetInvocationList returns a new array, so handlers that Set or Add this key while
		// running change only later runs. A missing key yields null and Run does nothing.
		Delegate[] invocationList = Get(key)?.GetInvocationList();
		if (invocationList == null)
		{
			return;
		}
		for (int i = 0; i < invocationList.Length; i++)
		{
			Action action = invocationList[i] as Action;
			try
			{
				action();
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	/// <summary>
	/// One table serves every T, so a key set with Action&lt;int&gt; reads back as null through
	/// Get&lt;string&gt;. An Add&lt;string&gt; on that key then replaces the stored delegate.
	/// </summary>
	public Action<T> Get<T>(object key)
	{
		if (key == null)
		{
			key = string.Empty;
		}
		return callbacks1[key] as Action<T>;
	}

	public void Set<T>(object key, Action<T> value)
	{
		callbacks1[key ?? string.Empty] = value;
	}

	public void Add<T>(object key, Action<T> value)
	{
		Set(key, (Action<T>)Delegate.Combine(Get<T>(key), value));
	}

	public void Run<T>(object key, T t)
	{
		Delegate[] invocationList = Get<T>(key)?.GetInvocationList();
		if (invocationList == null)
		{
			return;
		}
		for (int i = 0; i < invocationList.Length; i++)
		{
			Action<T> action = invocationList[i] as Action<T>;
			try
			{
				action(t);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public Action<T1, T2> Get<T1, T2>(object key)
	{
		if (key == null)
		{
			key = string.Empty;
		}
		return callbacks2[key] as Action<T1, T2>;
	}

	public void Set<T1, T2>(object key, Action<T1, T2> value)
	{
		callbacks2[key ?? string.Empty] = value;
	}

	public void Add<T1, T2>(object key, Action<T1, T2> value)
	{
		Set(key, (Action<T1, T2>)Delegate.Combine(Get<T1, T2>(key), value));
	}

	public void Run<T1, T2>(object key, T1 t1, T2 t2)
	{
		Delegate[] invocationList = Get<T1, T2>(key)?.GetInvocationList();
		if (invocationList == null)
		{
			return;
		}
		for (int i = 0; i < invocationList.Length; i++)
		{
			Action<T1, T2> action = invocationList[i] as Action<T1, T2>;
			try
			{
				action(t1, t2);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public Action<T1, T2, T3> Get<T1, T2, T3>(object key)
	{
		if (key == null)
		{
			key = string.Empty;
		}
		return callbacks3[key] as Action<T1, T2, T3>;
	}

	public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value)
	{
		callbacks3[key ?? string.Empty] = value;
	}

	public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value)
	{
		Set(key, (Action<T1, T2, T3>)Delegate.Combine(Get<T1, T2, T3>(key), value));
	}

	public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
	{
		Delegate[] invocationList = Get<T1, T2, T3>(key)?.GetInvocationList();
		if (invocationList == null)
		{
			return;
		}
		for (int i = 0; i < invocationList.Length; i++)
		{
			Action<T1, T2, T3> action = invocationList[i] as Action<T1, T2, T3>;
			try
			{
				action(t1, t2, t3);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}

	public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key)
	{
		if (key == null)
		{
			key = string.Empty;
		}
		return callbacks4[key] as Action<T1, T2, T3, T4>;
	}

	public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
	{
		callbacks4[key ?? string.Empty] = value;
	}

	public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
	{
		Set(key, (Action<T1, T2, T3, T4>)Delegate.Combine(Get<T1, T2, T3, T4>(key), value));
	}

	public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
	{
		Delegate[] invocationList = Get<T1, T2, T3, T4>(key)?.GetInvocationList();
		if (invocationList == null)
		{
			return;
		}
		for (int i = 0; i < invocationList.Length; i++)
		{
			Action<T1, T2, T3, T4> action = invocationList[i] as Action<T1, T2, T3, T4>;
			try
			{
				action(t1, t2, t3, t4);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}
}

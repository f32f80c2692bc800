using System;
using UnityEngine;

/// <summary>
/// Handed to the Java side (setUnityCallBack): Java returns its result string through onCallback,
/// and the action given here gets it.
/// </summary>
public class UnityCallback : AndroidJavaProxy
{
	private Action<string> callback;

	public UnityCallback(Action<string> callback) : base("tj.tools.unity.UnityCallback")
	{
		this.callback = callback;
	}

	public void onCallback(string result)
	{
		callback(result);
	}
}

/*
 * Wraps the Android system vibrator service through Unity's Java bridge. On every other platform
 * the constructor and all methods do nothing.
 */
using VELMENEX.DevKit;
using UnityEngine;

public class Vibrator
{
	private AndroidJavaObject vibrator;

	private AndroidJavaClass VibratorClass = new AndroidJavaClass("android.os.Vibrator");

	private AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

	private AndroidJavaObject currentActivity => UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

	public Vibrator()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
		}
	}

	public void vibrate(long milliseconds)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			vibrator.Call("vibrate", milliseconds);
		}
	}

	public void vibrate(long[] pattern, int repeat)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Uses Android's pattern form: alternating off and on durations in milliseconds, with
			// repeat as the index to loop from, or -1 for no repeat.
			vibrator.Call("vibrate", pattern, repeat);
		}
	}

	public void cancel()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			vibrator.Call("cancel");
		}
	}
}

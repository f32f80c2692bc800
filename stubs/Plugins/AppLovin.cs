// Stand-in for the C# part of the AppLovin Unity plugin (the global AppLovin class). As the plugin
// does on Android, each call goes on to the SDK's Java facade through the engine stand-in's Java
// bridge, which records it; readiness is what the Java side answers (the host's `answer`). Ad events
// come back from Java to the listener object that SetUnityAdListener names, as its method
// onAppLovinEventReceived(event).
using UnityEngine;

public static class AppLovin
{
    private static readonly AndroidJavaClass facade = new AndroidJavaClass("com.applovin.sdk.unity.AppLovinFacade");

    public static void SetSdkKey(string sdkKey)
    {
        facade.CallStatic("SetSdkKey", sdkKey);
    }

    public static void InitializeSdk()
    {
        facade.CallStatic("InitializeSdk");
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        facade.CallStatic("SetUnityAdListener", gameObjectName);
    }

    public static void LoadRewardedInterstitial()
    {
        facade.CallStatic("LoadIncentInterstitial");
    }

    public static void PreloadInterstitial()
    {
        facade.CallStatic("PreloadInterstitial");
    }

    public static void ShowRewardedInterstitial()
    {
        facade.CallStatic("ShowIncentInterstitial");
    }

    public static void ShowInterstitial()
    {
        facade.CallStatic("ShowInterstitial");
    }

    public static bool IsIncentInterstitialReady()
    {
        return facade.CallStatic<bool>("IsIncentReady");
    }

    public static bool HasPreloadedInterstitial()
    {
        return facade.CallStatic<bool>("IsInterstitialReady");
    }
}

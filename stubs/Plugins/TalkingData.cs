// Stand-in for the C# part of the TalkingData game analytics SDK (TalkingDataGA, TDGAMission,
// TDGAVirtualCurrency, TalkingDataEAuthType). As the plugin does on Android, each call goes on to
// the SDK's Java classes through the engine stand-in's Java bridge, which records it; a dictionary
// goes over as a java.util.HashMap.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    internal const string Package = "com.tendcloud.tenddata.";

    private static readonly AndroidJavaClass agent = new AndroidJavaClass(Package + "TalkingDataGA");

    public static void OnStart(string appId, string channelId)
    {
        agent.CallStatic("init", appId, channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, string> parameters)
    {
        agent.CallStatic("onEvent", actionId, ToMap(parameters));
    }

    public static void OnEnd()
    {
        agent.CallStatic("onKill");
    }

    private static AndroidJavaObject ToMap(Dictionary<string, string> parameters)
    {
        if (parameters == null) return null;
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        foreach (KeyValuePair<string, string> kv in parameters) map.Call<AndroidJavaObject>("put", kv.Key, kv.Value);
        return map;
    }
}

public static class TDGAMission
{
    private static readonly AndroidJavaClass agent = new AndroidJavaClass(TalkingDataGA.Package + "TDGAMission");

    public static void OnBegin(string missionId)
    {
        agent.CallStatic("onBegin", missionId);
    }

    public static void OnCompleted(string missionId)
    {
        agent.CallStatic("onCompleted", missionId);
    }
}

public static class TDGAVirtualCurrency
{
    private static readonly AndroidJavaClass agent = new AndroidJavaClass(TalkingDataGA.Package + "TDGAVirtualCurrency");

    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        agent.CallStatic("onChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        agent.CallStatic("onChargeSuccess", orderId);
    }
}

/// <summary>The kind of a phone-number check; the game's scripts only hold it in result fields.</summary>
public enum TalkingDataEAuthType
{
}

/*
 * Runs the hub on an iPhone platform. Ads go through Heyzap objects; Apple payment and Game Center
 * go through the hub; sign-in and sharing go through Umeng.Social. Results are read from
 * TestHost.Log, from the native _LastNativeCall hook and from recorded Java calls. IPhone() resets
 * the host and runs frames until idle, because the kit starts one frame after Setup. Heyzap events
 * arrive through SendMessage on the ad object's name, with the state followed by ",default".
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using BelviNia.Rate;
using BelviNia.TJIOS;
using LitJson;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

public class iOSKitTests
{
    /// <summary>
    /// Collects callback outcomes in call order. xUnit creates a new instance for each test, so the
    /// list starts empty every time.
    /// </summary>
    private readonly List<string> got = new List<string>();

    /// <summary>A fresh start on an iPhone; the hub sets up on first use and its kit starts in the next frame.</summary>
    private static void IPhone()
    {
        TestHost.Fresh();
        // The platform is set before Setup, so the hub chooses its iPhone path.
        Application.platform = RuntimePlatform.IPhonePlayer;
        // Clears static social state such as the Accepting list that Job6 fills.
        Umeng.Social.Reset();
        TJSDKBase.Instance.Setup();
        Engine.RunUntilIdle();
    }

    private static bool Logged(string text)
    {
        // Unlike the Android tests' Logged, this matches substrings and keeps the log, so earlier
        // lines still count.
        return TestHost.Log.Any(l => l.Contains(text));
    }

    /// <summary>Heyzap's native side reports an ad's state, as UnitySendMessage does.</summary>
    private static void Heyzap(string kind, string state)
    {
        // The message is the state plus ",default", for example "loaded,default".
        GameObject.Find(kind).SendMessage("SetCallback", state + ",default");
    }

    /// <summary>The native side's stand-in keeps its last call for the host.</summary>
    [DllImport("__Internal")]
    private static extern IntPtr _LastNativeCall();

    [Fact]
    public void Job1_HeyzapBannerInterstitialAndIncentivizedAnswerThroughTheirStates()
    {
        IPhone();
        TJSDKBase.Instance.ShowBanner(ok => got.Add("banner " + ok));
        // The banner answers true once Heyzap reports "loaded".
        Heyzap("HZBannerAd", "loaded");
        TJSDKBase.Instance.CloseBanner();
        Assert.True(Logged("Heyzap HZBannerAd.ShowWithOptions bottom") && Logged("Heyzap HZBannerAd.Hide"));
        // Both kinds must be "available" before a show is attempted.
        Heyzap("HZInterstitialAd", "available");
        Heyzap("HZIncentivizedAd", "available");
        TJSDKBase.Instance.ShowInsert(ok => got.Add("insert " + ok));
        TJSDKBase.Instance.ShowIncent(ok => got.Add("incent " + ok));
        Assert.True(Logged("Heyzap HZInterstitialAd.Show") && Logged("Heyzap HZIncentivizedAd.Show"));
        // The interstitial answers on hide after show; the incentivized ad answers on a complete
        // result.
        Heyzap("HZInterstitialAd", "show");
        Heyzap("HZInterstitialAd", "hide");
        Heyzap("HZIncentivizedAd", "incentivized_result_complete");
        Assert.Equal(new[] { "banner True", "insert True", "incent True" }, got);
    }

    [Fact]
    public void Job2_ApplePayAnswersThroughItsCallbackAndTheStoreStandInAnswersUnpaid()
    {
        IPhone();
        TJSDKBase.Instance.PayIOS("com.belvinia.tcs.yy", (id, paid) => got.Add(id + " " + paid));
        TJSDKBase.Instance.RestorePay((id, paid) => got.Add("restore " + id + " " + paid));
        // Both answer unpaid. The restore reports an empty product id, which leaves two spaces in
        // its line.
        Assert.Equal(new[] { "com.belvinia.tcs.yy False", "restore  False" }, got);
    }

    [Fact]
    public void Job3_DemoButtonsForNotificationsRatingNativeCallsAndTheWebView()
    {
        TestHost.Fresh();
        Application.platform = RuntimePlatform.IPhonePlayer;
        Program.Start("iOSDemo", new string[0]);
        Program.Command("click AddLocalNotification");
        LocalNotification n = Assert.Single(NotificationServices.scheduledLocalNotifications);
        Assert.Equal("测试推送", n.alertBody);
        // The notification must fire between 5 and 10 seconds from now.
        Assert.InRange((n.fireDate - DateTime.Now).TotalSeconds, 5, 10);
        Program.Command("click RemoveLocalNotification");
        Assert.Empty(NotificationServices.scheduledLocalNotifications);
        Program.Command("click RateApp");
        Assert.True(Logged("iOS RequestStoreReview"));
        Program.Command("click ShowMoreGame");
        Assert.True(Logged("Application.OpenURL itms-apps://itunes.com/apps/sampleuser"));
        Program.Command("click ShowMessage");
        // The native alert and share sheet are read back as UTF-8 text from the last native call.
        Assert.Equal("alert: message测试", Marshal.PtrToStringUTF8(_LastNativeCall()));
        Program.Command("click ShowNativeShare");
        Assert.Equal("share sheet: 原生测试 http://www.baidu.com", Marshal.PtrToStringUTF8(_LastNativeCall()));
        Program.Command("click ShowWebView");
        Assert.True(Logged("UniWebView Show http://www.baidu.com from Bottom"));
        // The shares wait for the screenshot, which is written at the end of the frame.
        Program.Command("click ShowSharePanel");
        Program.Command("click DirectShare");
        // Both share buttons must log a DirectShare with the screenshot path, and neither may log
        // one without an image.
        Assert.Equal(2, TestHost.Log.Count(l => l.StartsWith("UmengSocial DirectShare") && l.Contains("/Sceenshot.png")));
        Assert.False(Logged("(no image)"));
    }

    [Fact]
    public void Job4_GameCenterConnectsOnlyWhenSignedInAndOnlyThenReportsAndShows()
    {
        IPhone();
        CallBackInfo cbi = new CallBackInfo();
        cbi.Set(ConnectResult.SUCCESS, () => got.Add("SUCCESS"));
        cbi.Set(ConnectResult.FAIL, () => got.Add("FAIL"));
        TJSDKBase.Instance.AuthenticateGameCenter(cbi);
        TJSDKBase.Instance.ReportScore("Score", 10);
        TJSDKBase.Instance.ShowLeaderboard();
        // Without sign-in, connecting fails and the score and leaderboard calls do nothing.
        Assert.Empty(Social.Scores);
        Assert.False(Logged("GameCenter leaderboards"));
        Social.SignInAccepted = true;
        TJSDKBase.Instance.AuthenticateGameCenter(cbi);
        TJSDKBase.Instance.ReportScore("Score", 10);
        TJSDKBase.Instance.ShowLeaderboard();
        // FAIL comes from the first attempt and SUCCESS from the second, in that order.
        Assert.Equal(new[] { "FAIL", "SUCCESS" }, got);
        Assert.True(Logged("GameCenter leaderboards: Score 10"));
    }

    [Fact]
    public void Job5_AnalyticsStartsUmengTalkingDataAndBuglyFromSDKConfigAndEventsReachBoth()
    {
        IPhone();
        Assert.True(Logged("Umeng Start YOUR_UMENG_IOS_APP_KEY App Store"));
        Assert.True(Logged("BuglyAgent Init YOUR_BUGLY_IOS_APP_ID channel=App Store"));
        Assert.Contains(AndroidJavaObject.TakeCalls(), c => c.ToString().Contains("init(YOUR_TALKINGDATA_IOS_APP_ID, App Store)"));
        TJSDKBase.Instance.AnalyzeEvent("关卡", new Dictionary<string, string> { ["level"] = "3" });
        Assert.True(Logged("Umeng Event 关卡 {level=3}"));
        Assert.Contains(AndroidJavaObject.TakeCalls(), c => c.ToString().Contains("onEvent(关卡"));
    }

    [Fact]
    public void Job6_SignInAndShareGoThroughTheShareSDKAndCallBack()
    {
        IPhone();
        // QQ is not accepted yet, so the first sign-in answers -1 and leaves QQ unauthorized.
        TJSDKBase.Instance.AuthorizePlatform(Platform.QQ, (p, code, msg) => got.Add(p + " " + code));
        Assert.False(TJSDKBase.Instance.IsAuthorized(Platform.QQ));
        Umeng.Social.Accepting.Add("QQ");
        TJSDKBase.Instance.AuthorizePlatform(Platform.QQ, (p, code, msg) => got.Add(p + " " + code));
        Assert.True(TJSDKBase.Instance.IsAuthorized(Platform.QQ));
        TJSDKBase.Instance.Share("测试内容", "Sceenshot.png", "测试标题", "http://www.gamestudio.example", ok => got.Add("panel " + ok), () => got.Add("closed"));
        // SINA was never authorized, so its share answers false. After the QQ logout, QQ shares
        // answer false as well.
        TJSDKBase.Instance.Share(Platform.SINA, "测试内容", "Sceenshot.png", "测试标题", "http://www.gamestudio.example", ok => got.Add("SINA " + ok));
        TJSDKBase.Instance.DeleteAuthorizePlatform(Platform.QQ, (p, code, msg) => got.Add("logout " + p + " " + code));
        TJSDKBase.Instance.Share(Platform.QQ, "测试内容", "Sceenshot.png", "测试标题", "http://www.gamestudio.example", ok => got.Add("QQ " + ok));
        Assert.Equal(new[] { "QQ -1", "QQ 200", "panel True", "closed", "SINA False", "logout QQ 200", "QQ False" }, got);
        Assert.True(Logged("UmengSocial DirectShare QQ 测试标题: 测试内容 Sceenshot.png http://www.gamestudio.example"));
    }

    [Fact]
    public void HeyzapShowsNothingUnreadyAndItsFailuresAnswerFalse()
    {
        IPhone();
        TJSDKBase.Instance.ShowIncent(ok => got.Add("incent " + ok));
        // Before "available", no Show is issued.
        Heyzap("HZIncentivizedAd", "incentivized_result_complete");
        Assert.False(Logged("HZIncentivizedAd.Show"));
        Heyzap("HZIncentivizedAd", "available");
        TJSDKBase.Instance.ShowIncent(ok => got.Add("incent " + ok));
        Heyzap("HZIncentivizedAd", "incentivized_result_incomplete");
        Heyzap("HZInterstitialAd", "available");
        TJSDKBase.Instance.ShowInsert(ok => got.Add("insert " + ok));
        Heyzap("HZInterstitialAd", "fetch_failed");
        TJSDKBase.Instance.ShowBanner(ok => got.Add("banner " + ok));
        Heyzap("HZBannerAd", "error");
        // An incomplete reward, fetch_failed and error each end in false, with exactly one answer
        // per kind.
        Assert.Equal(new[] { "incent False", "insert False", "banner False" }, got);
    }

    [Fact]
    public void AnalyticsSkipsAServiceWhoseKeyIsEmpty()
    {
        IPhone();
        // An empty UmengKey and an empty BuglyAppID leave those services off, while TalkingData
        // with "td" still receives events.
        TJAnalyze.Instance.Init(JsonMapper.ToObject("{\"TJAnalyze\":{\"TJAnalyze\":{\"UmengKey\":\"\",\"TalkingDataKey\":\"td\",\"BuglyAppID\":\"\"}}}"));
        AndroidJavaObject.TakeCalls();
        // Clears the startup output so that only the event's effects are checked.
        TestHost.Log.Clear();
        TJAnalyze.Instance.Events("关卡");
        Assert.False(Logged("Umeng"));
        Assert.Contains(AndroidJavaObject.TakeCalls(), c => c.ToString().Contains("onEvent(关卡"));
    }
}

/*
 * Drives the Android side of the TJSDK hub end to end. Each test resets the host, then starts a
 * demo scene or loads an SDKConfig, acts through buttons, keys or adapter calls, and checks two
 * things: the Java calls recorded by AndroidJavaObject and the lines written to TestHost.Log.
 * Native callbacks are imitated by SendMessage to the TJSDK GameObject, with pipe-separated text
 * such as "Insert|onADClosed". The helpers drain both records, so every test keeps a strict order:
 * discard what setup produced, act, then read only what that action caused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Analyze;
using BelviNia.EvviTec.LeaderBoard;
using BelviNia.EvviTec.Pay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TJSDKBaseTests
{
    private static void Demo()
    {
        // The host is reset before the scene starts, so nothing from an earlier test remains.
        TestHost.Fresh();
        Program.Start("Demo", new string[0]);
        // Drops the Java calls made during startup, so a test's first Java() sees only calls
        // caused by its own commands.
        AndroidJavaObject.TakeCalls();
    }

    /// <summary>A fresh start whose Resources hold this SDKConfig; the hub sets up on first use.</summary>
    private static void Config(string json)
    {
        TestHost.Fresh();
        // The JSON is stored as UTF-8 bytes under the name SDKConfig; it is added before Setup is
        // called so the hub can find it.
        Resources.Add("SDKConfig", new TextAsset(Encoding.UTF8.GetBytes(json)));
        // Setup's Java calls are not drained here. Job5_AdaptersInitWithTheirKeysInOrder reads
        // them directly, while other tests call Java() first to discard them.
        TJSDKBase.Instance.Setup();
    }

    private static List<string> Java()
    {
        // TakeCalls both returns and empties the record, which the two identical exact asserts in
        // Job4 rely on. Each call is compared by its ToString form, "class.method(args)".
        return AndroidJavaObject.TakeCalls().Select(c => c.ToString()).ToList();
    }

    private static void Send(string method, string text)
    {
        // Delivers text to a named method on the TJSDK object, the way the native side reports
        // results and ad events.
        GameObject.Find("TJSDK").SendMessage(method, text);
    }

    private static bool Logged(string line)
    {
        bool found = TestHost.Log.Contains(line);
        // The whole log is cleared after the check. A second Logged with the same text therefore
        // passes only if the line was written again, as in Job7, which checks 分享失败 once per
        // failing result.
        TestHost.Log.Clear();
        return found;
    }

    [Fact]
    public void Job1_BannerShowsClosesAndAnswersOnExposure()
    {
        Demo();
        Program.Command("click 展示横幅");
        // An exact list also proves that the click made no other Java call.
        Assert.Equal(new[] { "com.oppo.ads.Main.showBanner()" }, Java());
        // The text is "kind|event". Exposure is the event that completes the banner request here.
        Send("OnADReciever", "Banner|onADExposure");
        Assert.True(Logged("横幅已展示"));
        Program.Command("click 关闭横幅");
        Assert.Equal(new[] { "com.oppo.ads.Main.closeBanner()" }, Java());
    }

    [Fact]
    public void Job2_InsertReadyCheckShowAndAnswers()
    {
        Demo();
        Program.Command("click 检测插屏状态");
        // No answer has been registered for isInsertReady yet, so the check reads false. Answer on
        // the next lines makes that Java method return true.
        Assert.True(Logged("插屏状态:False"));
        AndroidJavaObject.Answer("com.oppo.ads.Main", "isInsertReady", true);
        Program.Command("click 检测插屏状态");
        Assert.True(Logged("插屏状态:True"));
        Program.Command("click 展示插屏");
        Assert.Contains("com.oppo.ads.Main.showInsert()", Java());
        Send("OnADReciever", "Insert|onADClosed");
        Assert.True(Logged("插屏已展示"));
        Program.Command("click 展示插屏");
        // A third field carrying a reason after onNoAD still ends in the failure message.
        Send("OnADReciever", "Insert|onNoAD|no fill");
        Assert.True(Logged("插屏展示失败"));
    }

    [Fact]
    public void Job3_IncentRewardsOnlyWhenCompletedBeforeClose()
    {
        Demo();
        Program.Command("click 展示激励广告");
        Assert.Contains("com.oppo.ads.Main.showIncent()", Java());
        // A close without an earlier onADComplete counts as a failure. The next round sends
        // complete and then closed, and only that order logs success.
        Send("OnADReciever", "Incent|onADClosed");
        Assert.True(Logged("激励广告展示失败"));
        Program.Command("click 展示激励广告");
        Send("OnADReciever", "Incent|onADComplete");
        Send("OnADReciever", "Incent|onADClosed");
        Assert.True(Logged("激励广告已展示"));
    }

    [Fact]
    public void Job3_IncentNoAdFallsBackToAnotherInsertElseFails()
    {
        Demo();
        Program.Command("click 展示激励广告");
        // isInsertReady is unanswered here, so no insert can replace the missing video and the
        // request fails at once.
        Send("OnADReciever", "Incent|onNoAD");
        Assert.True(Logged("激励广告展示失败"));
        AndroidJavaObject.Answer("com.oppo.ads.Main", "isInsertReady", true);
        Program.Command("click 展示激励广告");
        // Discards the showIncent call, so the next read holds only the fallback showInsert.
        Java();
        Send("OnADReciever", "Incent|onNoAD");
        Assert.Contains("com.oppo.ads.Main.showInsert()", Java());
        // The insert's close answers the original incentive caller, so success is logged under the
        // incentive message.
        Send("OnADReciever", "Insert|onADClosed");
        Assert.True(Logged("激励广告已展示"));
    }

    [Fact]
    public void Job4_QuitButtonAndEscapeEndAnalyticsAndAskTheChannelToExit()
    {
        // Expected order: end the TalkingData session, exit Reyun, then ask the activity to exit.
        // Both the button and Escape must produce exactly this sequence.
        string[] quit = { "com.tendcloud.tenddata.TalkingDataGA.onKill()", "com.reyun.Main.exit()", "currentActivity.onExitGame()" };
        Demo();
        Program.Command("click 退出游戏");
        Assert.Equal(quit, Java());
        Program.Command("key escape");
        Assert.Equal(quit, Java());
    }

    [Fact]
    public void Job5_AdaptersInitWithTheirKeysInOrder()
    {
        // Adapters appear in the order Baidu, Tjap, Applovin, and their expected calls follow the
        // same order. Each value appears as an init argument; for example, "banner" shows up in
        // initBanner(banner, 0, 1).
        Config(@"{""Ads"": {""BaiduAds"": {""a"": ""app"", ""b"": ""banner"", ""i"": ""insert""},
                            ""TjapAds"": {""k"": ""key""}, ""ApplovinAds"": {""k"": ""sdk"", ""l"": ""TJSDK""}}}");
        // Config does not drain the record, so this list is every Java call made during Setup. An
        // extra or reordered call fails the test.
        Assert.Equal(new[]
        {
            "com.baidu.dynamic.Main.new()", "com.baidu.dynamic.Main.initLoad()", "com.baidu.dynamic.Main.setCallBack(TJSDK, OnADCallBack)",
            "com.baidu.dynamic.Main.init(app)", "com.baidu.dynamic.Main.initBanner(banner, 0, 1)", "com.baidu.dynamic.Main.initInsert(insert)",
            "com.tjap.Manager.new()", "com.tjap.Manager.start(key)", "com.tjap.Manager.setCallBack(TJSDK, OnADCallBack)", "com.tjap.Manager.setBannerUp(False)",
            "com.applovin.sdk.unity.AppLovinFacade.SetSdkKey(sdk)", "com.applovin.sdk.unity.AppLovinFacade.InitializeSdk()",
            "com.applovin.sdk.unity.AppLovinFacade.SetUnityAdListener(TJSDK)", "com.applovin.sdk.unity.AppLovinFacade.LoadIncentInterstitial()",
            "com.applovin.sdk.unity.AppLovinFacade.PreloadInterstitial()",
        }, Java());
    }

    [Fact]
    public void Job5_TjapShowsWaitForInitSuccessAndApplovinMatchesTokens()
    {
        Config(@"{""Ads"": {""TjapAds"": {""k"": ""key""}}}");
        bool? shown = null;
        Java();
        TJSDKBase.Instance.ShowBanner(ok => shown = ok);
        // Before InitSuccess arrives, a Tjap banner request must not reach Java.
        Assert.DoesNotContain("com.tjap.Manager.showBanner()", Java());
        // InitSuccess with empty text marks Tjap as started, and the show asked after it reaches
        // Java.
        Send("InitSuccess", "");
        TJSDKBase.Instance.ShowBanner(ok => shown = ok);
        Assert.Contains("com.tjap.Manager.showBanner()", Java());
        Send("OnADCallBack", "Banner|onADExposure");
        Assert.True(shown);

        // Config resets the host again, so the Applovin half starts with no Tjap state left over.
        Config(@"{""Ads"": {""ApplovinAds"": {""k"": ""sdk"", ""l"": ""TJSDK""}}}");
        shown = null;
        TJSDKBase.Instance.ShowIncent(ok => shown = ok);
        // Reward approval alone does not answer the caller; the answer comes only once the
        // rewarded video is hidden.
        Send("onAppLovinEventReceived", "REWARDAPPROVEDINFO|1|coin");
        Assert.Null(shown);
        Send("onAppLovinEventReceived", "HIDDENREWARDED");
        Assert.True(shown);
        Java();
        // A failed rewarded load leads to exactly one reload request.
        Send("onAppLovinEventReceived", "LOADREWARDEDFAILED");
        Assert.Equal(new[] { "com.applovin.sdk.unity.AppLovinFacade.LoadIncentInterstitial()" }, Java());
        // Closed before the reward was approved: no reward.
        TJSDKBase.Instance.ShowIncent(ok => shown = ok);
        Send("onAppLovinEventReceived", "HIDDENREWARDED");
        Assert.False(shown);
        // A hidden interstitial video answers its own caller and is loaded again.
        ApplovinAds applovin = new ApplovinAds();
        applovin.ShowInsertVideo(ok => shown = ok);
        Java();
        applovin.OnADCallBack("HIDDENINTER");
        Assert.True(shown);
        Assert.Equal(new[] { "com.applovin.sdk.unity.AppLovinFacade.PreloadInterstitial()" }, Java());
    }

    [Fact]
    public void Job6_PayReachesJavaConvertedAndOnlyAJavaResultPays()
    {
        Demo();
        PayBase oppo = new OppoPay();
        oppo.Init();
        Java();
        List<bool> results = new List<bool>();
        // 2.5 reaches Java as 250, the amount in hundredths. The results list stays empty until
        // OnPayResult arrives.
        oppo.Pay("2.5", "钻石", "20钻石", results.Add);
        Assert.Equal(new[] { "currentActivity.pay(250, 钻石, 20钻石)" }, Java());
        Assert.Empty(results);
        // Code 0 is success and is the only code that pays. A success is also reported to Umeng
        // and Reyun.
        oppo.OnPayResult("0|order");
        Assert.Equal(new[] { true }, results);
        Assert.True(Logged("Umeng Pay 2.5 Paypal 1"));
        Assert.Contains("com.reyun.Main.pay(2.5, 1, 钻石)", Java());
        // Codes 1 and -1 both answer false and report nothing to Reyun.
        foreach (string code in new[] { "1", "-1" })
        {
            oppo.Pay("2.5", "钻石", "20钻石", results.Add);
            oppo.OnPayResult(code + "|x");
        }
        Assert.Equal(new[] { true, false, false }, results);
        Assert.DoesNotContain(Java(), c => c.StartsWith("com.reyun.Main.pay"));
    }

    [Fact]
    public void Job6_JavaResultsReachTheConfiguredAdapterThroughTJSDK()
    {
        TestHost.Fresh();
        TJSDKBase.Instance.Setup();
        // Setup hands Java a proxy through setUnityCallBack. Its first argument is pulled out so
        // the test can call it the way Java would.
        AndroidJavaProxy callback = (AndroidJavaProxy)AndroidJavaObject.TakeCalls().First(c => c.Method == "setUnityCallBack").Args[0];
        // Code 1 sent through SendMessage is logged as a payment failure, and -1 sent through the
        // proxy as a cancel. Both routes reach the configured OppoPay adapter.
        Send("OnPayResult", "1|x");
        Assert.True(Logged("[OppoPay] 支付失败"));
        callback.Invoke("onCallback", new object[] { "-1|cancel" });
        Assert.True(Logged("[OppoPay] 支付取消"));
    }

    [Fact]
    public void Job6_LoginSwitchAndExitAsEachAdapterWritesThem()
    {
        TestHost.Fresh();
        PayBase qihoo = new QihooPay();
        // Qihoo's Init registers the callback and logs in at once.
        qihoo.Init();
        qihoo.OnSwitchAccount();
        qihoo.OnExitGame();
        PayBase huawei = new HuaweiPay();
        // Huawei's seven keys pass straight through. Its Init and switch together produce init,
        // loginGame and showfloat.
        huawei.Init("1", "2", "3", "4", "5", "6", "7");
        huawei.OnSwitchAccount();
        Assert.Equal(new[]
        {
            "currentActivity.setCallBack(TJSDK, OnPayResult)", "currentActivity.doSdkLogin()", "currentActivity.doSdkSwitchAccount()", "currentActivity.doSdkQuit()",
            "currentActivity.init(1, 2, 3, 4, 5, 6, 7)", "currentActivity.loginGame()", "currentActivity.showfloat()",
        }, Java());
        new X7Pay().OnExitGame();
        // Only the last call is pinned: X7Pay's exit ends in the shared quitGame.
        Assert.Equal("com.tjutil.Tools.quitGame()", Java().Last());
    }

    [Fact]
    public void Job7_ShareReachesJavaAndOnlyOnResultSucceeds()
    {
        Demo();
        Program.Command("click 分享");
        // The panel share passes null in the image slot. The WeChat button's call, checked below,
        // puts the platform name first.
        Assert.Equal(new[] { "com.tjum.Social.Share(分享标题, 分享内容, null, http://www.gamestudio.example)" }, Java());
        Send("OnShareResult", "QQ|onStart");
        Send("OnShareResult", "QQ|onOther");
        // onStart and onOther only report progress and write no result. The log is read without
        // clearing it here.
        Assert.False(TestHost.Log.Contains("分享成功") || TestHost.Log.Contains("分享失败"));
        Send("OnShareResult", "QQ|onResult");
        Assert.True(Logged("分享成功"));
        Program.Command("click 分享(微信)");
        Assert.Equal(new[] { "com.tjum.Social.Share(WEIXIN, 分享标题, 分享内容, null, http://www.gamestudio.example)" }, Java());
        Send("OnShareResult", "WEIXIN|onCancel");
        Assert.True(Logged("分享失败"));
        Send("OnShareResult", "WEIXIN|onError|no app");
        Assert.True(Logged("分享失败"));
    }

    [Fact]
    public void Job8_EventsFanOutToUmengTalkingDataAndReyun()
    {
        Demo();
        Program.Command("click 事件2 (含字典参数)");
        Assert.True(TestHost.Log.Contains("Umeng Event 自定义事件2 {addCoin=500, addDiamond=20}"));
        List<string> java = Java();
        // The dictionary becomes a java.util.HashMap whose keys are wrapped by new String.
        // TalkingData and Reyun both receive it, and Reyun is called last.
        Assert.Contains("java.util.HashMap.put(addDiamond, 20)", java);
        Assert.Contains("com.tendcloud.tenddata.TalkingDataGA.onEvent(自定义事件2, object java.util.HashMap)", java);
        Assert.Contains("java.lang.String.new(addCoin)", java);
        Assert.Equal("com.reyun.Main.event(自定义事件2, object java.util.HashMap)", java.Last());
        Program.Command("click 事件1");
        Assert.True(Logged("Umeng Event 自定义事件1"));
        // With no parameters, both Java services receive null in place of the map.
        Assert.Equal(new[] { "com.tendcloud.tenddata.TalkingDataGA.onEvent(自定义事件1, null)", "com.reyun.Main.event(自定义事件1, null)" }, Java());
    }

    [Fact]
    public void Job8_LevelPayEconomyAndQuestReports()
    {
        TestHost.Fresh();
        TJAnalyze analyze = new TJAnalyze();
        analyze.Init("oppo", "um", "td", "ry");
        // Drops Init's calls so that java[0] is the first report.
        Java();
        analyze.AnalyzeStartLevel("3");
        analyze.AnalyzeFailLevel("3");
        analyze.EventsBegin("m");
        analyze.Pay("6", "礼包", "60");
        analyze.Economy("剑", "2", "100");
        analyze.Quest("q1", "done", "main");
        Assert.Contains("Umeng StartLevel 3", TestHost.Log);
        Assert.Contains("Umeng FailLevel 3", TestHost.Log);
        Assert.Contains("Umeng Pay 6 Paypal 60", TestHost.Log);
        List<string> java = Java();
        // The level reports make no Java call, which is why the mission begin comes first.
        Assert.Equal("com.tendcloud.tenddata.TDGAMission.onBegin(m)", java[0]);
        // The two leading numbers vary from run to run, so only their digit form is matched; the
        // amount 6, CNY and 60 follow.
        Assert.Matches(@"TDGAVirtualCurrency\.onChargeRequest\(\d+, \d+, 6, CNY, 60, unknown\)", java[1]);
        // java[2] is not checked. From index 3 on, the three Reyun calls must appear in order.
        Assert.Equal(new[] { "com.reyun.Main.pay(6, 60, 礼包)", "com.reyun.Main.economy(剑, 2, 100)", "com.reyun.Main.Quest(q1, done, main)" }, java.Skip(3));
    }

    [Fact]
    public void Job9_RateTestSetsUpAndListsTheChannels()
    {
        TestHost.Fresh();
        Program.Start("RateTest", new string[0]);
        Dropdown dropdown = GameObject.Find("Dropdown").GetComponent<Dropdown>();
        // Every RateApp.Channel name is listed in enum order, and the caption starts as "unknown".
        Assert.Equal(Enum.GetNames(typeof(BelviNia.Rate.RateApp.Channel)), dropdown.options.Select(o => o.text));
        Assert.Equal("unknown", dropdown.captionText.text);
        Assert.Contains("com.oppo.ads.Main.init(YOUR_OPPO_APP_ID)", Java());
        TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.oppo);
        // The oppo channel opens the market page built from this app's identifier.
        Assert.Equal("com.tjutil.Tools.openUrl(market://details?id=" + Application.identifier + ")", Java().Last());
    }

    [Fact]
    public void Job10_LeaderBoardAndAwakeAd()
    {
        TestHost.Fresh();
        GoogleLeaderBoard.Init();
        GoogleLeaderBoard.ReportScore("best", 42);
        GoogleLeaderBoard.ShowLeaderboard();
        Assert.Equal(new[] { "com.tj.LeaderBoard.new()", "com.tj.LeaderBoard.InitLeaderBoard()", "com.tj.LeaderBoard.SubmitScore(best, 42)", "com.tj.LeaderBoard.ShowLeardBoard()" }, Java());

        // Config resets the host, so the leaderboard calls above leave nothing behind.
        Config(@"{""Ads"": {""GdtAds"": {""a"": ""app""}}, ""Awake"": {""AwakeAds"": {""t"": ""30""}}}");
        // "Open" lets Gdt start. RunUntilIdle runs the waiting frames before its single init is
        // checked.
        Send("OnAdLocation", "Open");
        Engine.RunUntilIdle();
        Assert.Single(Java(), c => c == "com.gdt.Main.init(app)");
        // With "off", no awake ad is shown; with "on", exactly one showAwake follows.
        Send("OnAwakeResult", "off|5");
        Assert.Empty(Java());
        Send("OnAwakeResult", "on|40");
        Assert.Equal(new[] { "com.gdt.Main.showAwake()" }, Java());
    }

    [Fact]
    public void PayAmountConversionPerFamily()
    {
        TestHost.Fresh();
        string[] keys = { "1", "2", "3", "4", "5", "6", "7" };
        PayBase[] adapters = { new QihooPay(), new YYBPay(), new VivoPay(), new PapaPay(), new SougouPay(), new BaiduPay(), new MiguPay() };
        List<object> amounts = new List<object>();
        foreach (PayBase p in adapters)
        {
            // Every adapter gets the same seven keys, and Init's calls are dropped so that Single
            // sees only the pay call.
            p.Init(keys);
            AndroidJavaObject.TakeCalls();
            p.Pay("2.5", "n", "d", null);
            amounts.Add(AndroidJavaObject.TakeCalls().Single().Args[0]);
        }
        // The same 2.5 arrives as "250", "25", "2.50", "2.50", the int 2, "2.5" unchanged, and the
        // int 2, so both value and type differ per adapter.
        Assert.Equal(new object[] { "250", "25", "2.50", "2.50", 2, "2.5", 2 }, amounts);
        PayBase xiaomi = new XiaomiPay();
        xiaomi.Init(keys);
        // Xiaomi rejects a fractional amount with a FormatException instead of paying.
        Assert.Throws<FormatException>(() => xiaomi.Pay("2.5", "n", "d", null));
    }

    [Fact]
    public void HuaweiResultsClearTheCachedRequest()
    {
        TestHost.Fresh();
        PayBase huawei = new HuaweiPay();
        huawei.Init("1", "2", "3", "4", "5", "6", "7");
        Java();
        bool? paid = null;
        huawei.Pay("6", "钻石", "", ok => paid = ok);
        // Code 2 answers nothing, so paid stays null.
        huawei.OnPayResult("2|odd");
        Assert.Null(paid);
        huawei.OnPayResult("0|req1");
        // Success clears req1. Of the two restores, only the one carrying 20钻石 clears its request;
        // req3 stays cached.
        huawei.OnPayResult("restore|20钻石|req2");
        huawei.OnPayResult("restore|other|req3");
        Assert.True(paid);
        Assert.Equal(new[] { "currentActivity.pay(6, 钻石, )", "currentActivity.removeCacheRequestId(req1)", "currentActivity.removeCacheRequestId(req2)" },
            Java().Where(c => c.StartsWith("currentActivity.pay") || c.Contains("removeCache")));
    }

    [Fact]
    public void AdLocationGatesGdtAndYixin()
    {
        // Gdt gets a null banner key and an insert key; Yixin gets three values.
        Config(@"{""Ads"": {""GdtAds"": {""a"": ""app"", ""b"": null, ""i"": ""insert""}, ""YixinAds"": {""a"": ""app"", ""k1"": ""x"", ""k2"": ""y""}}}");
        // Both adapters wait for the ad location, so Setup makes no Java call.
        Assert.Empty(Java());
        // An unknown location starts Yixin but not Gdt once the engine has run.
        Send("OnAdLocation", "NullLoc");
        Engine.Run(70);
        List<string> java = Java();
        Assert.Single(java, c => c == "com.tjyx.dynamic.Main.init(app, x, y)");
        Assert.DoesNotContain(java, c => c.StartsWith("com.gdt"));
        Send("OnAdLocation", "Open");
        Engine.Run(70);
        // "Open" allows Gdt, yet it makes no Java call until an insert is requested.
        Assert.Empty(Java());
        AndroidJavaObject.Answer("com.gdt.Main", "isInsertReady", true);
        // GdtAds' ready check asks its Java side, as TJGdt does.
        Assert.True(TJSDKBase.Instance.IsInsertReady());
        bool? shown = null;
        // The first show registers the callback and sets up the insert unit on demand, then shows
        // it as the last call.
        TJSDKBase.Instance.ShowInsert(ok => shown = ok);
        java = Java();
        Assert.Contains("com.gdt.Main.setCallBack(TJSDK, OnADReciever)", java);
        Assert.Contains("com.gdt.Main.initInsert(app, insert)", java);
        Assert.Equal("com.gdt.Main.showInsert()", java.Last());
        Send("OnADReciever", "Insert|onADClosed");
        Assert.True(shown);
    }
}

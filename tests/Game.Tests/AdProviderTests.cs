/*
 * Drives the game's ad layer end to end: each test starts the program with chosen provider
 * managers on TJDK, scripts what the Java side answers with answer commands, then delivers
 * provider callbacks with send commands. Results are read as Java calls taken from
 * AndroidJavaObject and as event names that a recorded Param's callbacks append to events. Taking
 * the calls clears them, so each assert sees only what happened since the previous take. Readiness
 * answers are always set before the ad that depends on them is asked for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;

public class AdProviderTests
{
    /// <summary>
    /// Full type names of two provider managers, given to Program.Start for TJDK; their order
    /// matters, as the first listed wins the tie in the first test.
    /// </summary>
    const string Vivo = "VELMENEX.SDK.TJVivoAd.Manager", TT = "VELMENEX.SDK.TJTTAd.Manager";

    /// <summary>
    /// xunit builds a new instance for every test, so this list starts empty each time and fills in
    /// the order the callbacks fire.
    /// </summary>
    List<string> events = new List<string>();

    /// <summary>The player started with these providers on the TJDK prefab; the start-up calls taken.</summary>
    static void Start(params string[] tjdk)
    {
        // Fresh first clears what an earlier test or start left behind; taking the calls
        // afterwards keeps start-up traffic out of the test's own asserts.
        TestHost.Fresh();
        Program.Start("Game", tjdk);
        AndroidJavaObject.TakeCalls();
    }

    static List<string> Calls()
    {
        return AndroidJavaObject.TakeCalls().Select(c => c.ToString()).ToList();
    }

    /// <summary>The Java calls since the last look that show or close an ad.</summary>
    static List<string> Shows()
    {
        // Both show/close and capitalised Show are matched, as some Java sides use ShowInsert;
        // banner calls pass too, so tests that only care about other ads filter them out.
        return AndroidJavaObject.TakeCalls().Where(c => c.Method.StartsWith("show") || c.Method.StartsWith("close") || c.Method.StartsWith("Show"))
            .Select(c => c.ToString()).ToList();
    }

    /// <summary>A Param whose callbacks note every event they get.</summary>
    TJAds.Param Recorded(bool extraAd = true)
    {
        TJAds.Param param = new TJAds.Param { extraAd = extraAd };
        // Only these four events get a callback, so any other event leaves no trace; each pass of
        // foreach has its own e, so every lambda records the right name.
        foreach (EventType e in new[] { EventType.曝光, EventType.关闭, EventType.没有广告, EventType.发放奖励 })
            param.cbi.Set(e, () => events.Add(e.ToString()));
        return param;
    }

    [Fact]
    public void TheGamesNormalAdGoesToTheLeastShownReadyProviderAndAnExposureCounts()
    {
        Start(Vivo, TT);
        Program.Command("answer com.vivo.ads.Main isInsertReady true");
        Program.Command("answer com.toutiao.ads.Main isInsertReady true");
        // Clicking Sound makes the game ask for a normal ad; both providers are ready and neither
        // has been shown, so the first listed gets it.
        Program.Command("click Sound");
        Assert.Equal(new[] { "com.vivo.ads.Main.showInsert()" }, Shows());
        // The exposure raises that provider's shown count to one, so the next click goes to the
        // other, still at zero.
        Program.Command("send TJDK TJVivoAd_OnCallback Insert|onADExposure");
        Program.Command("click Sound");
        Assert.Equal(new[] { "com.toutiao.ads.Main.showInsert()" }, Shows());
    }

    [Fact]
    public void NoAdTriesTheNextReadyProviderThenTheCallersNoAdRuns()
    {
        Start(Vivo, TT);
        Program.Command("answer com.vivo.ads.Main isInsertReady true");
        Program.Command("answer com.toutiao.ads.Main isInsertReady true");
        TJAds.ShowNormal(Recorded());
        // A no-ad from one provider makes the layer try the next ready one instead of telling the
        // caller, so nothing is recorded yet.
        Program.Command("send TJDK TJVivoAd_OnCallback Insert|onNoAD");
        Assert.Empty(events);
        // Only once the last ready provider also has none does the caller's 没有广告 callback run, and
        // just once.
        Program.Command("send TJDK TJTTAd_OnCallback Insert|onNoAD");
        Assert.Equal(new[] { "com.vivo.ads.Main.showInsert()", "com.toutiao.ads.Main.showInsert()" }, Shows());
        Assert.Equal(new[] { "没有广告" }, events);
    }

    [Fact]
    public void RewardComesFromTheProvidersMappingAndClosingAsksForANormalAd()
    {
        Start(Vivo);
        Program.Command("answer com.vivo.ads.Main isInsertReady true");
        TJAds.ShowReward(Recorded());
        // Splash callbacks answer the reward ad, which this provider shows with its splash call,
        // as the Shows assert requires.
        Program.Command("send TJDK TJVivoAd_OnCallback Splash|onADExposure");
        Assert.Equal(new[] { "曝光" }, events);
        // Closing gives 关闭 and then 发放奖励, in that order, and with extraAd on it also leads to an
        // insert show.
        Program.Command("send TJDK TJVivoAd_OnCallback Splash|onADClosed");
        Assert.Equal(new[] { "曝光", "关闭", "发放奖励" }, events);
        Assert.Equal(new[] { "com.vivo.ads.Main.showSplash()", "com.vivo.ads.Main.showInsert()" }, Shows());
    }

    [Fact]
    public void RewardTriesReward1ThenReward2ThenReward3ThenTheCallersNoAd()
    {
        Start(TT);
        Program.Command("answer com.toutiao.ads.Main isInsertReady true");
        TJAds.ShowReward(Recorded(false));
        // The splash's no-ad moves on to the next step, an insert show, rather than reaching the
        // caller.
        Program.Command("send TJDK TJTTAd_OnCallback Splash|onNoAD");
        Assert.Empty(events);
        // After the insert's no-ad no further Java show is made; the caller hears 没有广告 and a
        // warning for reward1 is logged.
        Program.Command("send TJDK TJTTAd_OnCallback Insert|onNoAD");
        Assert.Equal(new[] { "com.toutiao.ads.Main.showSplash()", "com.toutiao.ads.Main.showInsert()" }, Shows());
        Assert.Equal(new[] { "没有广告" }, events);
        Assert.Contains("Warning: reward1 no ads", TestHost.Log);
    }

    [Fact]
    public void TheGamesBannerRefreshRemovesItFromTheProviderThatShowedIt()
    {
        // Start-up calls are kept here because the first banner is shown at start; 3610 frames let
        // the game's refresh move the banner to the second provider.
        TestHost.Fresh();
        Program.Start("Game", new[] { Vivo, TT });
        Program.Command("frames 3610");
        // RemoveBanner must close the banner on the second provider, the one now showing it, not
        // on the first.
        TJAds.RemoveBanner();
        Assert.Equal(new[] { "com.vivo.ads.Main.showBanner()", "com.vivo.ads.Main.closeBanner()",
            "com.toutiao.ads.Main.showBanner()", "com.toutiao.ads.Main.closeBanner()" }, Shows());
    }

    [Fact]
    public void InitCallsGoOutAndEachCallbackStyleTurnsIntoEvents()
    {
        TestHost.Fresh();
        Program.Start("Game", new[] { Vivo, "VELMENEX.SDK.AdUnion4399.Manager" });
        // Only the first provider's calls are checked, banner shows left out: constructor,
        // callback target TJDK with its method, init, then banner, insert and splash inits, in
        // that order.
        Assert.Equal(new[] { "com.vivo.ads.Main.new()", "com.vivo.ads.Main.setCallBack(TJDK, TJVivoAd_OnCallback)",
            "com.vivo.ads.Main.init(null)", "com.vivo.ads.Main.initBanner(null, 0, 0)", "com.vivo.ads.Main.initInsert(null)",
            "com.vivo.ads.Main.initSplash(null)" }, AndroidJavaObject.TakeCalls().Where(c => c.Class == "com.vivo.ads.Main" && c.Method != "showBanner").Select(c => c.ToString()));

        // "Kind|event", after an optional "x=".
        Program.Command("answer com.vivo.ads.Main isInsertReady true");
        TJAds.ShowNormal(Recorded());
        Program.Command("send TJDK TJVivoAd_OnCallback result=Insert|onADExposure");
        Program.Command("send TJDK TJVivoAd_OnCallback Insert|onADClosed");
        Assert.Equal(new[] { "曝光", "关闭" }, events);

        // One field: the event alone. The interstitial's exposure is raised on showing it.
        events.Clear();
        Program.Command("answer tj.sdk.AdUnion4399.Act.instance InsertReady true");
        // The first provider is made not ready, so the normal ad falls to the second, whose Java
        // side is an instance object with capitalised methods.
        Program.Command("answer com.vivo.ads.Main isInsertReady false");
        TJAds.ShowNormal(Recorded());
        Program.Command("send TJDK AdUnion4399_OnCallback onInterstitialClosed");
        Assert.Equal(new[] { "曝光", "关闭" }, events);
        Assert.Contains("instance.ShowInsert()", Shows());

        // A provider asked before its Start has run reads its Java side on first use.
        Start();
        TJDK.GO.AddComponent<VELMENEX.SDK.DuoKuAdSDK.Manager>();
        // Set directly on AndroidJavaObject rather than by command, and before ShowNormal, which
        // is when the provider first reads it.
        AndroidJavaObject.Answer("tj.sdk.DuoKuAdSDK.Act.instance", "InsertReady", true);
        TJAds.ShowNormal(Recorded());
        Assert.Contains("instance.ShowInsert()", Shows());
    }

    [Fact]
    public void MosAdsAnswersTheCallersCallbacksAndPaysARewardOnClose()
    {
        Start("VELMENEX.SDK.TJMosAds.Manager");
        Program.Command("answer com.yixin.ads.Main isInsertReady true");
        TJAds.ShowNormal(Recorded());
        Program.Command("send TJDK TJMosAds_OnCallback Insert|onADExposure");
        Program.Command("send TJDK TJMosAds_OnCallback Insert|onADClosed");
        Assert.Equal(new[] { "曝光", "关闭" }, events);
        events.Clear();
        TJAds.ShowReward(Recorded());
        // No exposure is sent for the reward, so only 关闭 and 发放奖励 are expected.
        Program.Command("send TJDK TJMosAds_OnCallback Splash|onADClosed");
        Assert.Equal(new[] { "关闭", "发放奖励" }, events);
        // Closing the reward also starts a normal ad (extraAd).
        Assert.Equal(new[] { "com.yixin.ads.Main.showInsert()", "com.yixin.ads.Main.showSplash()", "com.yixin.ads.Main.showInsert()" },
            Shows().Where(c => !c.Contains("Banner")));
    }

    [Fact]
    public void GdtInitsOnlyOnceTheConfigDataSaysAdsAreOpen()
    {
        TestHost.Fresh();
        // The third name carries a :shield=true suffix; with it, that manager also waits for the
        // config, so neither instance.Init nor any call to TJGdt's Java class comes first.
        Program.Start("Game", new[] { "VELMENEX.SDK.TJLocation.Manager", "VELMENEX.SDK.TJGdt.Manager", "VELMENEX.SDK.GDTUnionSDK.Manager:shield=true" });
        Assert.DoesNotContain(Calls(), c => c.StartsWith("com.gdt.Main") || c == "instance.Init()");
        // Config arrives as a location callback holding JSON; ad set to on lets both waiting
        // managers init.
        Program.Command("send TJDK TJLocation_OnCallback config:{\"ad\":\"on\"}");
        List<string> calls = Calls();
        Assert.Contains("com.gdt.Main.setCallBack(TJDK, TJGdt_OnCallback)", calls);
        Assert.Contains("instance.Init()", calls);

        // Data that keeps ads shut: no TJGdt; GDTUnionSDK without shield inits at once.
        TJCfg.config = TJCfg.adOpen = false;
        Program.Start("Game", new[] { "VELMENEX.SDK.TJLocation.Manager", "VELMENEX.SDK.TJGdt.Manager", "VELMENEX.SDK.GDTUnionSDK.Manager" });
        // With ad off, TJGdt's Java class gets no calls, while the manager without shield has
        // inited anyway.
        Program.Command("send TJDK TJLocation_OnCallback config:{\"ad\":\"off\"}");
        calls = Calls();
        Assert.Contains("instance.Init()", calls);
        Assert.DoesNotContain(calls, c => c.StartsWith("com.gdt.Main"));
    }
}

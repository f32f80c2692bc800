using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.DevKit;
using VELMENEX.SDK.redsystem;
using Xunit;

/// <summary>The TJDK analytics and config providers, through the player's Game scene.</summary>
public class AnalyticsConfigTests
{
    /// <summary>
    /// Each spec sets fields on the named component. For example, App's channel=ch1 shows up as
    /// TJApp.channel and as the channelid in posted bodies. Extra pairs can be appended, as App +
    /// ":appid=42" does later.
    /// </summary>
    const string App = "VELMENEX.DevKit.APP.Manager:channel=ch1", Location = "VELMENEX.SDK.TJLocation.Manager",
        Dtsea = "VELMENEX.SDK.TJDtsea.Manager:appKey=dk", Mdwg = "VELMENEX.SDK.TJMdwg.Manager:key=mk";

    /// <summary>
    /// Resets through TestHost.Fresh before starting the scene. Calling it again mid-test, as the
    /// Dtsea/Mdwg test does, begins a separate run.
    /// </summary>
    static void Start(params string[] tjdk)
    {
        TestHost.Fresh();
        Program.Start("Game", tjdk);
    }

    /// <summary>
    /// TakeCalls drains the recorder. Each call therefore returns only the Java calls made since
    /// the previous drain, which is why tests can assert exact lists.
    /// </summary>
    static List<string> Java()
    {
        return AndroidJavaObject.TakeCalls().Select(c => c.ToString()).ToList();
    }

    /// <summary>
    /// Wraps the JSON as the payload of a "config:" callback. A different code before the colon, or
    /// no colon at all, is ignored, as ConfigIgnoresOtherCodesAndABadRatioStopsIt shows.
    /// </summary>
    static void Config(string json)
    {
        Program.Command("send TJDK TJLocation_OnCallback config:" + json);
    }

    [Fact]
    public void TheGamesEventsReachUmengMtaAndReYun()
    {
        Start(App, "VELMENEX.SDK.TJUmengAnalytics.Manager", "VELMENEX.SDK.TJMta.Manager", "VELMENEX.SDK.ReYunAPI.Manager:appid=ry1");
        // Toggles sound, then plays level 1 through with its three swipes and returns home. This
        // yields one event for the sound change, a level start and finish, and one for going home.
        foreach (string c in new[] { "click Sound", "click Play", "swipe right", "swipe down", "swipe left", "click Home" }) Program.Command(c);
        Dictionary<string, string> dic = new Dictionary<string, string> { ["k"] = "v" };
        TJGsa.Event(new TJGsa.Param { id = "e", dic = dic });
        TJGsa.EventBegin(new TJGsa.Param { id = "b", dic = dic });
        TJGsa.EventEnd(new TJGsa.Param { id = "b", dic = dic });
        TJGsa.LevelFail(new TJGsa.Param { id = "level2" });
        // Lets queued work, such as the posts, finish before the recorders are read.
        Engine.RunUntilIdle();

        // The "Umeng" log gets level start, finish and fail calls plus plain events, with the
        // dictionary written as {k=v}. Begin/end events do not appear in this log.
        Assert.Equal(new[] { "Umeng Start", "Umeng Event SoundOff", "Umeng StartLevel level1", "Umeng FinishLevel level1", "Umeng Event BackHome",
            "Umeng Event e {k=v}", "Umeng FailLevel level2" }, TestHost.Log.Where(l => l.StartsWith("Umeng")));
        // The Java side gets only custom events, never level calls. Parameters are sent as JSON,
        // and an event without a dictionary sends {}.
        Assert.Equal(new[] { "tj.sdk.mta.Api.TrackCustomKVEvent(SoundOff, {})", "tj.sdk.mta.Api.TrackCustomKVEvent(BackHome, {})",
            "tj.sdk.mta.Api.TrackCustomKVEvent(e, {\"k\":\"v\"})", "tj.sdk.mta.Api.TrackCustomBeginKVEvent(b, {\"k\":\"v\"})",
            "tj.sdk.mta.Api.TrackCustomEndKVEvent(b, {\"k\":\"v\"})" }, Java().Where(c => c.StartsWith("tj.sdk.mta")));
        string url = "http://log.reyun.com/receive/rest/", device = SystemInfo.deviceUniqueIdentifier;
        // The promo icon's list and images (file://) aside.
        var posts = WWW.Requests.Where(r => !r.url.StartsWith("file:")).ToList();
        // Posts are compared by their path after the common prefix. There are four session posts,
        // then one "event" per plain event: SoundOff, BackHome and e make three. Begin/end and the
        // level fail post nothing.
        Assert.Equal(new[] { "install", "startup", "register", "loggedin", "event", "event", "event" }, posts.Select(r => r.url.Substring(url.Length)));
        // posts[4] is the first event post, SoundOff. The device id fills both deviceid and who,
        // and the channel comes from App's spec.
        Assert.Equal("{\"appid\":\"ry1\",\"context\":{\"deviceid\":\"" + device + "\",\"channelid\":\"ch1\"},\"who\":\"" + device + "\",\"what\":\"SoundOff\"}", posts[4].body);
        // All seven posts fail with the same refused-connection line. A failed post is logged and
        // does not stop the posts after it.
        Assert.Equal(7, TestHost.Log.Count(l => l == "Connection refused (127.0.0.1:9)"));
    }

    [Fact]
    public void LocationConfigSetsRatiosModulesAndAdOpenThenRunsTheWaitingQueue()
    {
        Start(Location, "VELMENEX.SDK.TJGdt.Manager");
        // Only the location object is created, registered to call back TJDK and initialised. Gdt
        // has made no Java call yet because it waits for the config.
        Assert.Equal(new[] { "com.location.Main.new()", "com.location.Main.setCallBack(TJDK, TJLocation_OnCallback)", "com.location.Main.init(null)" }, Java());

        // adRate and moduleState are themselves JSON strings nested inside the reply, hence the
        // doubled escaping.
        Config("{\"ad\":\"on\",\"adRate\":\"[{\\\"adType\\\":\\\"insert1\\\",\\\"adRate\\\":\\\"0.25\\\"}]\",\"moduleState\":\"[{\\\"type\\\":\\\"gdt\\\",\\\"state\\\":\\\"off\\\"}]\",\"channelPromo\":\"[]\"}");
        Assert.Equal(0.25f, TJCfg.GetAdsRatio("insert1"));
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
        Assert.True(TJCfg.adOpen && TJCfg.config);
        Assert.Equal("[]", VELMENEX.SDK.TJLocation.Manager.config.channelPromo);
        // Gdt's init, queued while config was missing, runs once the reply lands.
        Assert.Contains("com.gdt.Main.init()", Java());
    }

    [Fact]
    public void RedsystemGivesTheSameEffectsThroughJavasRunnableAndThroughItsGet()
    {
        // One reply is served both ways: handed to Java's waiting runnable, and returned by the
        // HTTP check.
        string json = "{\"ad\":\"on\",\"adRate\":\"[{\\\"adType\\\":\\\"red\\\",\\\"adRate\\\":\\\"0.75\\\"}]\",\"moduleState\":\"[{\\\"type\\\":\\\"yixin\\\",\\\"state\\\":\\\"off\\\"}]\",\"customInsertCloseButtonSize\":\"40\"}";
        List<string> effects = new List<string>();
        foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer })
        {
            // Fresh gives a scratch directory, which serves here as the root the check request
            // reads from.
            string dir = TestHost.Fresh();
            // Prior values of 0.5 and "on" are seeded so that the expected 0.75 and False prove
            // the reply overwrote them.
            TJCfg.SetAdsRatio("red", 0.5f);
            TJCfg.SetModuleState("yixin", "on");
            Application.platform = platform;
            Directory.CreateDirectory(Path.Combine(dir, "redsystem", "api"));
            File.WriteAllText(Path.Combine(dir, "redsystem", "api", "check"), json);
            // The server is set as a file URI, so the GET of redsystem/api/check reads the file
            // written just above.
            WWW.Server = new Uri(dir + "/").AbsoluteUri;
            // A phone whose decimal separator is a comma reads the server's rates all the same.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // The finally block restores the server and culture even when an assert fails, so the
            // next pass and later tests start from them.
            try
            {
                Program.Start("Game", new[] { "VELMENEX.SDK.redsystem.Manager" });
                // On Android this answers the recorded WaitForData call with the JSON.
                Program.Command("answer instance result " + json);
                // On Android, config stays false until the runnable is run. On iPhone the HTTP
                // reply has already applied it during start.
                Assert.Equal(platform != RuntimePlatform.Android, TJCfg.config);
                // Executes the pending runnable, which applies the answered JSON on Android.
                Program.Command("run");
            }
            finally
            {
                WWW.Server = "http://127.0.0.1:9/";
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }
            effects.Add(TJCfg.GetAdsRatio("red") + " " + TJCfg.GetModuleState("yixin") + " " + TJCfg.adOpen + " " + TJCfg.config);
            effects.Add(string.Join(" ", Java().Where(c => c.Contains("WaitForData") || c.Contains("ViewHelper"))));
            effects.Add(string.Join(" ", WWW.Requests.Where(r => !r.url.StartsWith("file:")).Select(r => r.url)));
        }
        // Both platforms end with ratio 0.75 (parsed despite the comma culture), yixin off, adOpen
        // and config true, and the close-button size of 40 passed to Java. Android makes no HTTP
        // request. iPhone makes exactly one GET with its query string.
        Assert.Equal(new[] { "0.75 False True True", "instance.WaitForData(runnable) tj.tools.ViewHelper.customInsertCloseButtonSize(40)", "",
            "0.75 False True True", "tj.tools.ViewHelper.customInsertCloseButtonSize(40)",
            "http://console.example/redsystem/api/check?appId=YOUR_APP_ID&locationInfo=1&netType=wifi&version=1.0.0&&&appVersion=1.0" }, effects);
    }

    [Fact]
    public void DtseaAndMdwgInitTheirJavaOnlyWhenAdOpenAndTheirModuleIsOn()
    {
        // Dtsea needs module lockscreen on and Mdwg needs wugan on. Both also need "ad":"on".
        Start(Location, Dtsea, Mdwg);
        Config("{\"moduleState\":\"[{\\\"type\\\":\\\"lockscreen\\\",\\\"state\\\":\\\"on\\\"},{\\\"type\\\":\\\"wugan\\\",\\\"state\\\":\\\"on\\\"}]\"}");
        // Both modules are on, but without "ad":"on" neither provider makes any Java call.
        Assert.DoesNotContain(Java(), c => c.Contains("dtsea") || c.Contains("mdwg"));

        Start(Location, Dtsea, Mdwg);
        Config("{\"ad\":\"on\",\"moduleState\":\"[{\\\"type\\\":\\\"lockscreen\\\",\\\"state\\\":\\\"on\\\"},{\\\"type\\\":\\\"wugan\\\",\\\"state\\\":\\\"off\\\"}]\"}");
        // With lockscreen on and wugan off, only Dtsea starts, using its appKey dk.
        Assert.Equal(new[] { "com.dtsea.Main.new()", "com.dtsea.Main.init(dk)" }, Java().Where(c => c.Contains("dtsea") || c.Contains("mdwg")));

        Start(Location, Dtsea, Mdwg);
        Config("{\"ad\":\"on\",\"moduleState\":\"[{\\\"type\\\":\\\"lockscreen\\\",\\\"state\\\":\\\"off\\\"},{\\\"type\\\":\\\"wugan\\\",\\\"state\\\":\\\"on\\\"}]\"}");
        // With the states swapped, only Mdwg starts, using its key mk.
        Assert.Equal(new[] { "com.tj.mdwg.Main.new()", "com.tj.mdwg.Main.Init(mk)" }, Java().Where(c => c.Contains("dtsea") || c.Contains("mdwg")));
    }

    /// <summary>A promo item as a promo list holds it: an icon image and a name text.</summary>
    static ChannelPromoItem Item(string icon, string rule)
    {
        ChannelPromoItem item = new GameObject("Promo", typeof(ChannelPromoItem)).GetComponent<ChannelPromoItem>();
        item.iconImage = new GameObject("Icon", typeof(Image)).GetComponent<Image>();
        item.nameText = new GameObject("Name", typeof(Text)).GetComponent<Text>();
        // The tag becomes the prefix of every event the item sends, e.g. menu-Show-com_x_maze,
        // with the package's dots turned into underscores.
        item.SetTag("menu");
        // channelRule is a format whose {0} receives promoPackageName when the rule is a market
        // link.
        item.Show(new ChannelPromoData { promoIconUrl = icon, promoName = "迷宫", promoPackageName = "com.x.maze", channelRule = rule, channelPackage = "com.market" });
        // Lets the icon load finish, so callers see the item's final state.
        Engine.RunUntilIdle();
        return item;
    }

    [Fact]
    public void PromoItemShowsItsIconAndNameThenAClickOpensTheAppOrTheUrlWithItsEvents()
    {
        Start("VELMENEX.SDK.TJUmengAnalytics.Manager");
        // A level PNG as a file URI serves as an icon that does load.
        string icon = new Uri(Directory.GetFiles(GameScene.LevelFolder, "*.png").First()).AbsoluteUri;
        ChannelPromoItem item = Item(icon, "market://details?id={0}");
        // A loaded icon gets a sprite, is white and takes raycasts. The failed-load test checks
        // the opposite state.
        Assert.True(item.iconImage.sprite != null && item.iconImage.raycastTarget && item.iconImage.color == Color.white);
        Assert.Equal("迷宫", item.nameText.text);
        List<ChannelPromoItem> clicked = new List<ChannelPromoItem>();
        item.onClick = clicked.Add;
        // Drops the calls made while showing the item, so only the click's calls remain.
        AndroidJavaObject.TakeCalls();
        item.OnClick();
        Engine.RunUntilIdle();
        // For a market rule, {0} becomes com.x.maze and the URI is started with channelPackage as
        // the second argument. The onClick delegate also gets the item itself.
        Assert.Equal(new[] { "tj.tools.unity.AppHelper.StartUri(market://details?id=com.x.maze, com.market)" }, Java());
        Assert.Equal(new[] { item }, clicked);

        Item(icon, "http://promo.example/{0}").OnClick();
        Engine.RunUntilIdle();
        // A non-market rule is opened as a URL as it stands, with {0} left unformatted.
        Assert.Contains("com.tjutil.Tools.openUrl(http://promo.example/{0})", Java());
        // Each item sends Show on display, then Click and Open on click. An open by URL adds
        // "-http" to the Open event.
        Assert.Equal(new[] { "Umeng Event menu-Show-com_x_maze", "Umeng Event menu-Click-com_x_maze", "Umeng Event menu-Open-com_x_maze",
            "Umeng Event menu-Show-com_x_maze", "Umeng Event menu-Click-com_x_maze", "Umeng Event menu-Open-com_x_maze-http" },
            TestHost.Log.Where(l => l.StartsWith("Umeng Event")));
    }

    [Fact]
    public void BuildVersionLogsBuildProductPackageAndVersionThenGoes()
    {
        Start();
        // With no providers, start still logs the build number, product, package and version in
        // one starred block.
        Assert.Contains("****************BuildVersion****************\nBuild = 1\nProductName = Game\nPackageName = com.studio.game\nVersionName = 1.0\n"
            + "********************************************", TestHost.Log);
        // The BuildVersion object no longer exists after logging.
        Assert.Null(GameObject.Find("BuildVersion"));
    }

    [Fact]
    public void BuglyStartsWithChannelVersionAndDeviceAppUrlFollowsThePlatformAndUmengHearsPauseResumeQuit()
    {
        Start(App + ":appid=42", "VELMENEX.SDK.Bugly.Manager:appId=bg1", "UmengManager");
        // The crash-report agent starts with its appId, App's channel, the player version, the
        // device id as user, and no delay.
        Assert.Contains("BuglyAgent Init bg1 channel=ch1 version=1.0 user=" + SystemInfo.deviceUniqueIdentifier + " delay=0", TestHost.Log);
        Assert.Equal("ch1", TJApp.channel);
        // The store URL follows Application.platform each time it is read. The start-up platform
        // gives the package-name URL, iPhone gives one built from appid 42, and other platforms
        // give a fixed fallback.
        Assert.Equal("https://play.google.com/store/apps/details?id=com.studio.game", VELMENEX.DevKit.APP.Manager.AppUrl);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("https://itunes.apple.com/app/id42", VELMENEX.DevKit.APP.Manager.AppUrl);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.Equal("https://www.baidu.com/", VELMENEX.DevKit.APP.Manager.AppUrl);
        Program.Command("pause");
        Program.Command("resume");
        Engine.Quit();
        // The analytics manager logs pause, resume and, on Engine.Quit, a process kill, in that
        // order.
        Assert.Equal(new[] { "Umeng onPause", "Umeng onResume", "Umeng onKillProcess" }, TestHost.Log.Where(l => l.StartsWith("Umeng")));
    }

    [Fact]
    public void ConfigIgnoresOtherCodesAndABadRatioStopsIt()
    {
        Start(Location, Mdwg);
        Program.Command("send TJDK TJLocation_OnCallback other:{\"ad\":\"on\"}");
        // No "config:" prefix here, so this callback is ignored like the "other:" code above.
        Program.Command("send TJDK TJLocation_OnCallback config");
        Assert.False(TJCfg.config || TJCfg.adOpen);

        // The ratio "x" cannot parse as a number.
        Config("{\"ad\":\"on\",\"adRate\":\"[{\\\"adType\\\":\\\"bad\\\",\\\"adRate\\\":\\\"x\\\"}]\"}");
        Assert.Contains(TestHost.Log, l => l.StartsWith("Exception: System.FormatException"));
        // The FormatException is logged and nothing is applied: adOpen stays false even though the
        // same reply had "ad":"on", and waiting Mdwg never starts.
        Assert.False(TJCfg.config || TJCfg.adOpen);
        Assert.DoesNotContain(Java(), c => c.Contains("mdwg"));
    }

    [Fact]
    public void RedsystemIgnoresACloseButtonSizeThatIsNotAPositiveNumber()
    {
        // "0" is not positive and "big" is not a number. In both cases config still applies, but
        // no close-button size reaches Java.
        foreach (string size in new[] { "0", "big" })
        {
            Start("VELMENEX.SDK.redsystem.Manager");
            Program.Command("answer instance result {\"customInsertCloseButtonSize\":\"" + size + "\"}");
            Program.Command("run");
            Assert.True(TJCfg.config);
            Assert.DoesNotContain(Java(), c => c.Contains("ViewHelper"));
        }
    }

    [Fact]
    public void WaitingProvidersRunInTheOrderTheyQueuedAndLaterOnesRunAtOnce()
    {
        Start(Location, Mdwg, Dtsea);
        Config("{\"ad\":\"on\",\"moduleState\":\"[{\\\"type\\\":\\\"lockscreen\\\",\\\"state\\\":\\\"on\\\"},{\\\"type\\\":\\\"wugan\\\",\\\"state\\\":\\\"on\\\"}]\"}");
        // Providers waiting for config start in the order they were added: Mdwg before Dtsea here.
        Assert.Equal(new[] { "com.tj.mdwg.Main.new()", "com.tj.mdwg.Main.Init(mk)", "com.dtsea.Main.new()", "com.dtsea.Main.init(dk)" },
            Java().Where(c => c.Contains("dtsea") || c.Contains("mdwg")));
        // A provider added after config does not wait. It starts on the next frame with its own
        // key.
        TJDK.GO.AddComponent<VELMENEX.SDK.TJMdwg.Manager>().key = "later";
        Engine.Step();
        Assert.Equal(new[] { "com.tj.mdwg.Main.new()", "com.tj.mdwg.Main.Init(later)" }, Java());
    }

    [Fact]
    public void PromoIconThatCannotLoadStaysHiddenAndSendsNoShow()
    {
        Start("VELMENEX.SDK.TJUmengAnalytics.Manager");
        ChannelPromoItem item = Item("file:///no/such/icon.png", "http://promo.example");
        // An icon that fails to load leaves no sprite, a clear colour and no raycast target. The
        // name text stays unset too.
        Assert.True(item.iconImage.sprite == null && item.iconImage.color == Color.clear && !item.iconImage.raycastTarget);
        Assert.Null(item.nameText.text);
        Assert.DoesNotContain("Umeng Event menu-Show-com_x_maze", TestHost.Log);
    }
}

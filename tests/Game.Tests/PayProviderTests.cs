/*
 * Runs the Game scene with payment and platform provider components on TJDK and checks both sides
 * of the exchange. One side is the Java calls each provider makes, and the other is how its
 * callback strings map onto a purchase's grant (发放奖励) and refuse (不发奖励) handlers. Start names
 * providers by namespace and discards the calls made during start-up, so Java() sees only what a
 * test triggers. Generated order ids are replaced by "id" so the expected calls stay fixed.
 * Callbacks arrive as "send TJDK <Name>_OnCallback <message>" commands or through the
 * AndroidJavaProxy objects a provider hands to Java. Orders, roles and catalogues persist in
 * files, PlayerPrefs and component fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;

public class PayProviderTests
{
    private readonly List<string> got = new List<string>();

    /// <summary>The player started with these providers on TJDK, the calls of the start taken.</summary>
    private static void Start(params string[] tjdk)
    {
        // Each name becomes the type VELMENEX.SDK.<name>.Manager. The calls made during start-up
        // are taken and dropped.
        Program.Start("Game", tjdk.Select(t => "VELMENEX.SDK." + t + ".Manager"));
        AndroidJavaObject.TakeCalls();
    }

    private TJIap.Param Param(float price = 6.5f)
    {
        TJIap.Param p = new TJIap.Param();
        p.product.price = price;
        p.product.name = "金币";
        p.product.description = "一袋金币";
        // Both handlers append to got, so a test reads the order of grants and refusals from that
        // list.
        p.cbi.Set(EventType.发放奖励, () => got.Add("发放奖励"));
        p.cbi.Set(EventType.不发奖励, () => got.Add("不发奖励"));
        return p;
    }

    /// <summary>The Java calls since the last look, a generated order id shown as "id".</summary>
    private static List<string> Java()
    {
        // Replaces any GUID-shaped text (8-4-4-4-12 hex digits) with "id".
        return AndroidJavaObject.TakeCalls().Select(c => Regex.Replace(c.ToString(), "[0-9a-f]{8}(-[0-9a-f]{4}){3}-[0-9a-f]{12}", "id")).ToList();
    }

    [Fact]
    public void PurchaseAsksTheFirstProviderAndOnlyJavasZeroGrants()
    {
        TestHost.Fresh();
        Start("TJBaiduPay", "TJ360Pay");
        // With two providers, only the first listed one is asked to pay.
        TJIap.Purchase(Param());
        Assert.Equal(new[] { "instance.pay(6.5, 金币, 一袋金币)" }, Java());
        // No callback has arrived, so 600 frames pass without either handler running.
        Engine.Run(600);
        Assert.Empty(got);
        // "0|ok" grants and "1" and "-1" refuse, while "2" adds nothing: four messages give three
        // entries.
        Program.Command("send TJDK TJBaiduPay_OnCallback 0|ok");
        Program.Command("send TJDK TJBaiduPay_OnCallback 1");
        Program.Command("send TJDK TJBaiduPay_OnCallback -1");
        Program.Command("send TJDK TJBaiduPay_OnCallback 2");
        Assert.Equal(new[] { "发放奖励", "不发奖励", "不发奖励" }, got);
    }

    [Fact]
    public void HmsKeepsOrdersInAFileRestoresThemAndConsumeDeletesThem()
    {
        string dir = TestHost.Fresh();
        Start("HMS");
        TJIap.Purchase(Param());
        TJIap.Purchase(Param(3));
        List<JavaCall> pays = AndroidJavaObject.TakeCalls();
        // The first Java argument is the generated order id, followed by price, name and
        // description.
        string paid = (string)pays[0].Args[0], kept = (string)pays[1].Args[0];
        Assert.Equal(new object[] { paid, 6.5f, "金币", "一袋金币" }, pays[0].Args);
        // An order still waiting for its result is written to HMS.Orders.
        Assert.Contains(kept, File.ReadAllText(Path.Combine(dir, "HMS.Orders")));
        Program.Command("send TJDK HMS_OnCallback " + paid + "|order|success|pay");
        Program.Command("send TJDK HMS_OnCallback " + kept + "|pay|fail");
        Assert.Equal(new[] { "发放奖励", "不发奖励" }, got);
        // Once both orders have a result, the file holds an empty JSON array.
        Assert.Equal("[]", File.ReadAllText(Path.Combine(dir, "HMS.Orders")));

        TJIap.Purchase(Param(3));
        kept = (string)AndroidJavaObject.TakeCalls()[0].Args[0];
        // A new start reads the kept order back from the file. QueryAll then asks Java for its
        // details with the tag "restore".
        Start("HMS");
        List<TJIap.Param> restored = null;
        TJIap.Param query = new TJIap.Param();
        query.cbi.Set<List<TJIap.Param>>(EventType.结束, list => restored = list);
        TJIap.QueryAll(query);
        Assert.Equal(new[] { "instance.GetOrderDetail(" + kept + ", restore)" }, AndroidJavaObject.TakeCalls().Select(c => c.ToString()));
        Program.Command("send TJDK HMS_OnCallback " + kept + "|order|success|restore");
        Assert.Equal(3f, restored.Single().product.price);
        // Consuming the restored order removes it from the file.
        TJIap.Consume(restored[0]);
        Assert.Equal("[]", File.ReadAllText(Path.Combine(dir, "HMS.Orders")));
        // With no order kept, the query ends at once with none.
        restored = null;
        TJIap.QueryAll(query);
        Assert.Empty(restored);
    }

    [Fact]
    public void IqiyiLogsInCreatesTheRoleOnceAndReportsPayments()
    {
        TestHost.Fresh();
        Start("iqiyigame");
        // The init success, login and leave messages must not log an exception. Together they
        // produce the full Java sequence checked below.
        Program.Command("send TJDK iqiyigame_OnCallback initPlatform|onSuccess");
        Program.Command("send TJDK iqiyigame_OnCallback loginResult");
        Program.Command("send TJDK iqiyigame_OnCallback leavePlatform");
        Assert.DoesNotContain(TestHost.Log, l => l.StartsWith("Exception"));
        List<string> calls = Java();
        // The role id created on first login is stored in PlayerPrefs under this key.
        string role = PlayerPrefs.GetString("VELMENEX.SDK.iqiyigame.roleId");
        Assert.Equal(new[] { "instance.Init()", "instance.Login()", "instance.CreateRole()", "instance.SetRole(id)", "instance.EnterGame()", "instance.SliderBar()" }, calls);

        // On a later start, login sets the stored role and does not create a new one.
        Start("iqiyigame");
        Program.Command("send TJDK iqiyigame_OnCallback loginResult");
        Assert.Equal(new object[] { role }, AndroidJavaObject.TakeCalls().Single(c => c.Method == "SetRole").Args);
        Assert.DoesNotContain("instance.CreateRole()", Java());

        // The price of 7 is passed through unchanged, after the order id.
        TJIap.Purchase(Param(7));
        Assert.Equal(new[] { "instance.Payment(id, 7)" }, Java());
        Program.Command("send TJDK iqiyigame_OnCallback paymentResult|SUCCESSPAYMENT");
        Program.Command("send TJDK iqiyigame_OnCallback paymentResult|ERRORPAYMENT");
        Program.Command("send TJDK iqiyigame_OnCallback paymentResult|PAYMENTMONEYERROR");
        // Leaving the platform also runs the refuse handler, which makes the fourth entry.
        Program.Command("send TJDK iqiyigame_OnCallback leavePlatform");
        Assert.Equal(new[] { "发放奖励", "不发奖励", "不发奖励", "不发奖励" }, got);
    }

    [Fact]
    public void EgameTvSubmitsScoresOnlyOnAndroid()
    {
        foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer })
        {
            TestHost.Fresh();
            Application.platform = platform;
            Start("EgameTv");
            TJDK.GO.GetComponent<VELMENEX.SDK.EgameTv.Manager>().SubmitScore(10);
            // On Android a score of 10 becomes one SubmitScore(10) call. On iPhone no Java call is
            // made.
            Assert.Equal(platform == RuntimePlatform.Android ? new[] { "instance.SubmitScore(10)" } : new string[0], Java());
        }
    }

    [Fact]
    public void EscapeQuitsThroughTheIQuitProvidersJava()
    {
        TestHost.Fresh();
        Start("nearme.game");
        Program.Command("key escape");
        Assert.Equal("instance.OnExit()", Java().Last());
    }

    [Fact]
    public void CataloguesFindItemsByIdAndNameAndSkipABadEntry()
    {
        TestHost.Fresh();
        Program.Start("Game", new[] { "VELMENEX.DevKit.Game.IAP.Manager", "VELMENEX.DevKit.Game.Achievement.Manager", "VELMENEX.DevKit.Game.Leaderboard.Manager" });
        // The middle entry is invalid JSON and is skipped. The third has no price.
        string[] entries = { "{\"id\":\"p1\",\"name\":\"Coins\",\"price\":0.99}", "{\"id\":", "{\"id\":\"p2\",\"name\":\"Gems\"}" };
        TJDK.GO.GetComponent<VELMENEX.DevKit.Game.IAP.Manager>().dataList = entries;
        TJDK.GO.GetComponent<VELMENEX.DevKit.Game.Achievement.Manager>().dataList = entries;
        TJDK.GO.GetComponent<VELMENEX.DevKit.Game.Leaderboard.Manager>().dataList = entries;
        Assert.Equal(0.99f, VELMENEX.DevKit.Game.IAP.Manager.GetDataById("p1").price);
        Assert.Equal("p2", VELMENEX.DevKit.Game.IAP.Manager.GetDataByName("Gems").id);
        Assert.Equal(2, VELMENEX.DevKit.Game.IAP.Manager.GetProducts.Count);
        Assert.Equal("Coins", VELMENEX.DevKit.Game.Achievement.Manager.GetDataById("p1").name);
        Assert.Equal("p2", VELMENEX.DevKit.Game.Achievement.Manager.GetDataByName("Gems").id);
        Assert.Equal("Coins", VELMENEX.DevKit.Game.Leaderboard.Manager.GetDataById("p1").name);
        Assert.Null(VELMENEX.DevKit.Game.Leaderboard.Manager.GetDataByName("Stars"));
        // Each of the three managers logs one serializer error for the bad entry, three in all.
        Assert.Equal(3, TestHost.Log.Count(l => l.Contains("JsonSerializationException") || l.Contains("JsonReaderException")));
    }

    /// <summary>
    /// Each provider converts the price its own way: 0.15 becomes 15 and 4.99 becomes 499 (times
    /// 100), 6.5 becomes 650 or 65 depending on the family, and 6.9 becomes 6 (whole units only).
    /// </summary>
    [Theory]
    [InlineData("gionee.offline.gamesdk", 6.5f, "instance.Pay(id, 金币, 6.5)")]
    [InlineData("TJ360Pay", 0.15f, "currentActivity.pay(15, 金币, 一袋金币)")]
    [InlineData("TJSamsungPay", 4.99f, "currentActivity.pay(499, 金币)")]
    [InlineData("TJOppoGameCenter", 0.29f, "currentActivity.pay(29, 金币, 一袋金币)")]
    [InlineData("QihooOfflineGame", 6.5f, "instance.doSdkPay(id, 650, 金币)")]
    [InlineData("nearme.game", 6.5f, "instance.DoSinglePay(id, 650, 金币, 一袋金币)")]
    [InlineData("TJ4399Pay", 6.9f, "com.m4399.pay.Main.pay(6, 金币)")]
    [InlineData("tencent.ysdk", 6.5f, "instance.Pay(id, 65, 金币, 一袋金币)")]
    public void EachFamilyConvertsThePriceItsOwnWay(string tjdk, float price, string pay)
    {
        TestHost.Fresh();
        Start(tjdk);
        TJIap.Purchase(Param(price));
        Assert.Equal(new[] { pay }, Java());
    }

    /// <summary>
    /// For each provider, the first message must grant and the second must refuse, in that order.
    /// </summary>
    [Theory]
    [InlineData("QihooOfflineGame", "QihooOfflineGame_OnCallback", "x|pay|success", "x|pay|cancel")]
    [InlineData("gionee.offline.gamesdk", "gionee_offline_gamesdk_OnCallback", "x|pay|onSuccess", "x|pay|onFail")]
    [InlineData("nearme.game", "nearme_game_OnCallback", "x|doSinglePay|onSuccess", "x|doSinglePay|onFailure")]
    [InlineData("tencent.ysdk", "tencent_ysdk_OnCallback", "PAYSTATE_PAYSUCC", "PAYSTATE_PAYERROR")]
    public void ResultCodesGrantOrRefuse(string tjdk, string method, string paid, string unpaid)
    {
        TestHost.Fresh();
        Start(tjdk);
        TJIap.Purchase(Param());
        Program.Command("send TJDK " + method + " " + paid);
        Program.Command("send TJDK " + method + " " + unpaid);
        Assert.Equal(new[] { "发放奖励", "不发奖励" }, got);
    }

    [Fact]
    public void OppoJavaAnswersThroughTheUnityCallback()
    {
        TestHost.Fresh();
        Program.Start("Game", new[] { "VELMENEX.SDK.TJOppoGameCenter.Manager" });
        // During start-up the provider passes Java a proxy through setUnityCallBack. Invoking its
        // onCallback stands for Java answering.
        AndroidJavaProxy callback = (AndroidJavaProxy)AndroidJavaObject.TakeCalls().Single(c => c.Method == "setUnityCallBack").Args[0];
        TJIap.Purchase(Param());
        callback.Invoke("onCallback", new object[] { "-1" });
        callback.Invoke("onCallback", new object[] { "0" });
        Assert.Equal(new[] { "不发奖励", "发放奖励" }, got);
    }

    [Fact]
    public async Task YsdkJavaCapturesTheScreenThroughTheHelper()
    {
        string dir = TestHost.Fresh();
        Program.Start("Game", new[] { "VELMENEX.SDK.tencent.ysdk.Manager" });
        AndroidJavaProxy helper = (AndroidJavaProxy)AndroidJavaObject.TakeCalls().Single(c => c.Method == "SetScreenCapturer").Args[0];
        // Java calls the helper on its own thread while the game runs its frames.
        Task<AndroidJavaObject> shot = Task.Run(() => helper.Invoke("CaptureScreenshot", new object[] { "shot.png" }));
        // The helper runs on a worker thread and waits for a game frame. Frames are stepped until
        // the task ends.
        while (!shot.IsCompleted)
        {
            Engine.Step();
            await Task.Delay(5);
        }
        string path = (await shot).Call<string>("toString");
        Assert.Equal(dir + "/shot.png", path);
        // The written file starts with the standard PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
        // With no frame run meanwhile, the shot is never written: the helper gives up with no path.
        Task<AndroidJavaObject> blocked = Task.Run(() => helper.Invoke("CaptureScreenshot", new object[] { "again.png" }));
        // If no frame is stepped, the helper returns null on its own within the 10-second limit
        // instead of hanging.
        Assert.Same(blocked, await Task.WhenAny(blocked, Task.Delay(10000)));
        Assert.Null(await blocked);
    }
}

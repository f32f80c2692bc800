using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelviNia.EvviTec.TJMiniAd;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The cross-promotion client (TJMain with the sample list), its demo, the game's promo icon, TJAnalysis and H5.</summary>
public class MiniAdTests
{
    /// <summary>
    /// Names the sprite shown by the Image on the object named image. It throws if that object is
    /// not in the scene.
    /// </summary>
    private static string Sprite(string image) => GameObject.Find(image).GetComponent<Image>().sprite.name;

    private static bool Logged(string line) => TestHost.Log.Contains(line);

    /// <summary>The posts built since the last call, as "path body" (WWW.Requests keeps the code's own addresses).</summary>
    private static List<string> Posts()
    {
        // Keeps only requests with a body, reduced to their path. Clearing afterwards means the
        // next call returns only posts made since this one.
        List<string> posts = WWW.Requests.Where(r => r.body != null).Select(r => new Uri(r.url).AbsolutePath + " " + r.body).ToList();
        WWW.Requests.Clear();
        return posts;
    }

    /// <summary>
    /// Starts the Game scene with ads on or off. The 200 frames give the list and images time to
    /// load and the icon time to appear.
    /// </summary>
    private static void Game(bool adOpen = true)
    {
        TestHost.Fresh();
        TJCfg.adOpen = adOpen;
        Program.Start("Game", new string[0]);
        Engine.Run(200);
    }

    /// <summary>A list of this test's own beside the sample images; TJMain reads it until the test ends.</summary>
    private static void WithList(string json, Action test)
    {
        string dir = TestHost.Fresh();
        string old = TJMain.ListUrl;
        // The list's image entries are bare file names. They resolve next to promo.json, so the
        // sample PNGs are copied into the fresh directory.
        foreach (string png in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "TJMiniAd"), "*.png"))
            File.Copy(png, Path.Combine(dir, Path.GetFileName(png)));
        File.WriteAllText(Path.Combine(dir, "promo.json"), json);
        // ListUrl is static. The finally block puts the old address back even if an assertion
        // fails, so later tests read the sample list.
        TJMain.ListUrl = new Uri(Path.Combine(dir, "promo.json")).AbsoluteUri;
        try
        {
            test();
        }
        finally
        {
            TJMain.ListUrl = old;
        }
    }

    [Fact]
    public void DemoShowsClicksAndSwitchesEachKindSendsEventsAndGoesBack()
    {
        TestHost.Fresh();
        Program.Start("TJMiniAdDemo", new string[0]);
        // The first click shows icon1 and the second opens its market link. Switching then moves
        // the same buttons to icon2, whose link is an http page.
        Program.Command("click 显示 Icon");
        Program.Command("click 点击 Icon");
        Assert.Equal("icon1", Sprite("icon_image"));
        Assert.True(Logged("Application.OpenURL market://details?id=com.example.appone"));
        Program.Command("click 切换 Icon 数据");
        Program.Command("click 显示 Icon");
        Program.Command("click 点击 Icon");
        Assert.Equal("icon2", Sprite("icon_image"));
        Assert.True(Logged("Application.OpenURL https://example.com/h5/two"));
        Program.Command("click 切换 插屏 数据");
        Program.Command("click 显示 插屏");
        Program.Command("click 点击 插屏");
        Assert.Equal("insert2_portrait", Sprite("insert_image"));
        Program.Command("click 显示固定广告位 promo1");
        Assert.Equal("promo1", Sprite("promo1_image"));
        // Each show and click must reach both event endpoints, with the body carrying
        // "YOUR_APP_KEY|kind|id". The second endpoint is checked as an exact url/body pair.
        foreach (string evt in new[] { "icon_show|icon1", "icon_click|icon1", "icon_show|icon2", "icon_click|icon2", "insert_show|insert2", "insert_click|insert2" })
        {
            Assert.Contains(WWW.Requests, r => r.url == "http://log.reyun.com/receive/rest/event" && r.body.Contains("\"what\":\"YOUR_APP_KEY|" + evt + "\""));
            Assert.Contains(("http://console.example:8089/api/promo/event", "YOUR_APP_KEY|" + evt), WWW.Requests);
        }
        // Re-requesting the icon data restarts from the top of the list, so the icon shown next is
        // icon1 again.
        Program.Command("click 重新请求图标数据");
        Program.Command("click 显示 Icon");
        Assert.Equal("icon1", Sprite("icon_image"));
        Program.Command("click 返回主场景");
        Assert.Equal("AndroidDemo", Engine.SceneName);
        Assert.Null(GameObject.Find("TJMiniAdDemo"));
    }

    [Fact]
    public void GameIconShowsWobblesOpensClosesAndRefreshesWhenDisabled()
    {
        // With ads closed there is no promo icon line on screen. The game is then restarted with
        // ads open.
        Game(false);
        Assert.DoesNotContain(Program.Screen(), l => l.StartsWith("promo icon"));
        Game();
        GameObject icon = GameObject.Find("TjminiIcon");
        Assert.True(icon.activeInHierarchy);
        Assert.Contains("promo icon: icon1 at (-440.0, 0.0)", Program.Screen());
        Assert.Contains("TJAnalysis:icon_show|icon1", TestHost.Log);
        List<Vector3> turns = new List<Vector3>();
        // Over 150 frames the icon must both tilt, with y and z above 5 degrees, and rest at zero
        // rotation, so the wobble pauses between swings.
        for (int i = 0; i < 150; i++)
        {
            Engine.Step();
            turns.Add(icon.transform.localRotation.eulerAngles);
        }
        Assert.Contains(turns, t => t.y > 5 && t.z > 5);
        Assert.Contains(turns, t => t == Vector3.zero);
        Program.Command("click TjminiIcon");
        Assert.True(Logged("Application.OpenURL market://details?id=com.example.appone"));
        Program.Command("click Close");
        Assert.False(icon.activeInHierarchy);

        GameObject holder = GameObject.Find("TjminiCon");
        // While its holder is inactive the client reports no icon data. Re-enabling it refreshes
        // to the next item, icon2, once loading and 200 frames have run.
        holder.SetActive(false);
        Assert.Null(TJMain.Instance.GetIconData());
        holder.SetActive(true);
        Engine.RunUntilIdle();
        Engine.Run(200);
        Assert.True(icon.activeInHierarchy);
        Assert.Equal("icon2", icon.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void DraggedIconFollowsThePointerDocksToTheNearerEdgeAndKeepsItsPlace()
    {
        Game();
        DragIcon drag = UnityEngine.Object.FindObjectOfType<DragIcon>();
        RectTransform rect = drag.GetComponent<RectTransform>();
        // The screen is 1080x1920, so its centre is (540, 960). A press at (100, 960) sits on the
        // icon at (-440, 0).
        drag.OnPointerDown(new PointerEventData { position = new Vector2(100, 960) });
        drag.OnDrag(new PointerEventData { position = new Vector2(700, 500) });
        // During a drag the position is the pointer minus the centre: (700-540, 500-960) gives
        // (160, -460). The button is disabled so the drag does not count as a click.
        Assert.Equal(new Vector2(160, -460), rect.anchoredPosition);
        Assert.False(drag.button.enabled);

        // On release, x = 800 is right of centre, so x docks to 440 while y stays at -460, and the
        // button is enabled again.
        Program.Command("drag 800 500");
        Assert.Equal(new Vector2(440, -460), rect.anchoredPosition);
        Assert.True(drag.button.enabled);
        // Here (300, 1500) gives (-240, 540), which is left of centre, so x docks to -440.
        Program.Command("drag 300 1500");
        Assert.Equal(new Vector2(-440, 540), rect.anchoredPosition);

        // A new start of the game shows the icon where it was docked, so the position outlives the
        // scene.
        Program.Start("Game", new string[0]);
        Engine.Run(200);
        Assert.Contains("promo icon: icon1 at (-440.0, 540.0)", Program.Screen());
    }

    [Fact]
    public void AnalysisPostsInstallOnceThenEachCallAndTheStudioEventOnlyWhenTheListOpensIt()
    {
        TestHost.Fresh();
        SystemInfo.deviceUniqueIdentifier = "dev1";
        TJAnalysis.SetReyunKey("rk");
        TJAnalysis.SetGameKey("gk");
        // The second Install adds no post, so only one install body appears below.
        TJAnalysis.Install();
        TJAnalysis.Install();
        TJAnalysis.Startup();
        TJAnalysis.Register();
        TJAnalysis.Loggedin();
        TJAnalysis.Event("before");
        TJAnalysis.Heartbeat();
        Engine.RunUntilIdle();
        // Install and startup bodies carry only appid and context, while the other calls also
        // carry who. The sort makes the check independent of the order in which the posts finish.
        string who = "\"appid\":\"rk\",\"who\":\"dev1\",";
        string context = "\"context\":{\"deviceid\":\"dev1\"}}";
        Assert.Equal(new[]
        {
            "/receive/rest/event {" + who + "\"what\":\"gk|before\"," + context,
            "/receive/rest/heartbeat {" + who + context,
            "/receive/rest/install {\"appid\":\"rk\"," + context,
            "/receive/rest/loggedin {" + who + context,
            "/receive/rest/register {" + who + context,
            "/receive/rest/startup {\"appid\":\"rk\"," + context,
        }, Posts().OrderBy(p => p, StringComparer.Ordinal));

        // The sample list turns the studio event on. After that, every Event is also posted to
        // /api/promo/event as "gk|name".
        Assert.True(TJMain.Instance.EventOpenState);
        TJAnalysis.Event("after");
        Engine.RunUntilIdle();
        Assert.Contains("/api/promo/event gk|after", Posts());
    }

    [Fact]
    public void H5CanvasIsMadeOnTheMainCameraAndItsButtonLogsClick()
    {
        TestHost.Fresh();
        Program.Start("H5Test", new string[0]);
        // The H5 canvas renders in camera space on Camera.main, and its Click button only writes
        // "Click" to the log.
        Canvas canvas = H5Mgr.Instance.GetComponent<Canvas>();
        Assert.Equal(RenderMode.ScreenSpaceCamera, canvas.renderMode);
        Assert.Same(Camera.main, canvas.worldCamera);
        Program.Command("click Click");
        Assert.True(Logged("Click"));
    }

    [Fact]
    public void ReadyOnlyWhenOpenLoadedAndTheImageForTheScreenIsThere()
    {
        WithList("{\"iconOpen\":false,\"insertOpen\":true,\"icon\":[{\"enable\":true,\"id\":\"i\",\"iconUrl\":\"icon1.png\"}]," +
            "\"insert\":[{\"enable\":true,\"id\":\"s\",\"insertUrl_portrait\":\"insert1_portrait.png\",\"insertUrl_landscape\":\"gone.png\"}]}", () =>
        {
            TJMain main = TJMain.Instance;
            // Before the list arrives both kinds read as open, and neither is ready.
            Assert.True(main.GetAdOpenState(ADTYPE.icon));
            Assert.False(main.isInsertReady());
            // Opening with no data only logs "互推 没有数据".
            main.OpenIconUrl(null);
            Assert.True(Logged("互推 没有数据"));
            Engine.RunUntilIdle();
            // After loading, iconOpen false closes the icon, and its texture is never loaded even
            // though icon1.png is present.
            Assert.False(main.GetAdOpenState(ADTYPE.icon));
            Assert.False(main.isIconReady());
            // Insert readiness depends on screen orientation: the portrait image loaded, but the
            // landscape file gone.png failed and was logged.
            Assert.Null(main.GetIconData().iconTexture2D);
            Assert.True(main.isInsertReady());
            Assert.Contains(TestHost.Log, l => l.StartsWith("推广图片加载失败: gone.png"));
            // In landscape (1920x1080) the same item is not ready. The finally block restores
            // portrait for later tests.
            Screen.width = 1920;
            Screen.height = 1080;
            try
            {
                Assert.False(main.isInsertReady());
            }
            finally
            {
                Screen.width = 1080;
                Screen.height = 1920;
            }
        });
    }

    [Fact]
    public void SwitchingGoesInListOrderPastDisabledItemsAndReRequestingWaitsThenMovesOn()
    {
        TestHost.Fresh();
        TJMain main = TJMain.Instance;
        Engine.RunUntilIdle();
        List<string> ids = new List<string>();
        // Each FreshIcon moves to the next icon and wraps after the last, so three reads give
        // icon1, icon2, icon1.
        for (int i = 0; i < 3; i++)
        {
            ids.Add(main.GetIconData().id);
            main.FreshIcon();
        }
        Assert.Equal(new[] { "icon1", "icon2", "icon1" }, ids);
        // Switching drops readiness until the new image loads.
        Assert.False(main.isIconReady());
        Engine.RunUntilIdle();
        Assert.True(main.isIconReady());
        // Refreshing inserts affects only the insert: the icon stays ready, and the insert moves
        // on to insert2 after loading.
        main.FreshAdData(ADTYPE.insert);
        Assert.False(main.isInsertReady());
        Assert.True(main.isIconReady());
        Engine.RunUntilIdle();
        Assert.True(main.isInsertReady());
        Assert.Equal("insert2", main.GetInsertData().id);
    }

    [Fact]
    public void AnUnreadableListLeavesEverythingOpenButNothingReadyOrSent()
    {
        WithList("", () =>
        {
            // Deleting the list makes the request fail. The kinds stay open at their defaults, but
            // nothing loads and no studio event is sent.
            File.Delete(new Uri(TJMain.ListUrl).LocalPath);
            TJMain main = TJMain.Instance;
            Engine.RunUntilIdle();
            Assert.Contains(TestHost.Log, l => l.StartsWith("推广列表请求失败"));
            Assert.True(main.GetAdOpenState(ADTYPE.icon) && main.GetAdOpenState(ADTYPE.insert));
            Assert.False(main.isIconReady() || main.isInsertReady() || main.isPromoReady("promo1"));
            Assert.False(main.EventOpenState);
        });
    }

    [Fact]
    public void AnAppItemOffAndroidOpensItsUrl()
    {
        TestHost.Fresh();
        // Off Android, an app item opens its plain URL instead of a market link.
        Application.platform = RuntimePlatform.IPhonePlayer;
        TJMain.Instance.Init("k");
        Engine.RunUntilIdle();
        TJMain.Instance.OpenInsertUrl(null);
        Assert.True(Logged("Application.OpenURL https://example.com/app/one"));
    }
}

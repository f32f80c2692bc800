/*
 * Drives the TJAPDemo scene and the TJAP bridge to the Java class com.tjap.Manager. Buttons are
 * clicked and messages are sent to the TJAP object, then the Java calls, log and drawn GUI are
 * checked. Open starts the demo and drops the calls made during start-up, so each test sees only
 * the calls it triggers. ADCallBackManager stores callbacks by key, and ADCallBack holds handlers
 * per state that run once and are then removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelviNia.EvviTec.Ads;
using UnityEngine;
using Xunit;

public class TJAPTests
{
    private static void Open()
    {
        TestHost.Fresh();
        Program.Start("TJAPDemo", new string[0]);
        // Drops the Java calls made while the demo starts.
        AndroidJavaObject.TakeCalls();
    }

    private static List<string> Java()
    {
        return AndroidJavaObject.TakeCalls().Select(c => c.ToString()).ToList();
    }

    [Fact]
    public void InitStartsTheJavaSdkAndInitSuccessMarksItReady()
    {
        Open();
        Program.Command("click 启动");
        // Starting the SDK creates the Java object, starts it with the app key and registers
        // TJAP.OnADCallBack as the receiver.
        Assert.Equal(new[] { "com.tjap.Manager.new()", "com.tjap.Manager.start(YOUR_APP_KEY)", "com.tjap.Manager.setCallBack(TJAP, OnADCallBack)" }, Java());
        // The bridge is not ready until Java reports initSuccess through OnRecieveLog.
        Assert.False(TJAP.Instance.GetInitState());
        Program.Command("send TJAP OnRecieveLog initSuccess");
        Assert.True(TJAP.Instance.GetInitState());
        Assert.Contains("初始化成功", TestHost.Log);
    }

    [Fact]
    public void EachAdKindShowsOnTheJavaSideAndItsHandlerRunsOnce()
    {
        Open();
        var kinds = new[]
        {
            ("展示开屏", "showSplash", "Splash|onADExposure", "开屏曝光"),
            ("展示Banner", "showBanner", "Banner|onADClosed", "Banner关闭"),
            ("展示插屏", "showInsert", "Insert|onADExposure", "插屏曝光"),
            ("展示激励视频", "showIncent", "Incent|onADComplete", "激励视频完成"),
        };
        foreach (var (button, show, message, handled) in kinds)
        {
            Program.Command("click " + button);
            Assert.Equal("com.tjap.Manager." + show + "()", Java().Last());
            Program.Command("send TJAP OnADCallBack " + message);
            // The same message is sent twice, but the handler logs only once, because each handler
            // is removed after it runs.
            Program.Command("send TJAP OnADCallBack " + message);
            Assert.Single(TestHost.Log, handled);
        }
        Program.Command("click 关闭Banner");
        Assert.Equal(new[] { "com.tjap.Manager.closeBanner()" }, Java());
    }

    [Fact]
    public void ReadyChecksAnswerWhatTheJavaSideAnswers()
    {
        Open();
        Program.Command("click 检测插屏状态");
        // The first check returns False. Once Java is set to answer true, the same click returns
        // True.
        Program.Command("answer com.tjap.Manager isInsertReady true");
        Program.Command("click 检测插屏状态");
        Program.Command("click 检测激励视频状态");
        Program.Command("answer com.tjap.Manager isIncentReady true");
        Program.Command("click 检测激励视频状态");
        Assert.Equal(new[] { "插屏状态:False", "插屏状态:True", "激励视频状态:False", "激励视频状态:True" }, TestHost.Log.Where(l => l.Contains("状态:")));
    }

    [Fact]
    public void LogLinesShowNewestFirstAndClearEmptiesTheView()
    {
        Open();
        Program.Command("click 启动");
        Program.Command("click 清空日志");
        Program.Command("send TJAP OnRecieveLog first");
        Program.Command("send TJAP OnADCallBack Incent|onNoAD|no fill");
        // The newest line is drawn first, each followed by a newline. A no-ad message shows its
        // error text.
        Assert.Contains("无激励视频,错误:no fill\nfirst\n", GUILayout.Drawn);
        Program.Command("click 清空日志");
        Assert.DoesNotContain(GUILayout.Drawn, l => l.Contains("first"));
    }

    [Fact]
    public void AndroidDemoOpensTheDemoScreenAndTJAPStays()
    {
        Open();
        Program.Command("click 启动");
        Program.Command("click 返回主场景");
        // Returning to the main scene draws that scene's buttons and not the demo's, while the
        // TJAP object stays in the scene.
        Assert.Contains("[展示横幅]", GUILayout.Drawn);
        Assert.DoesNotContain("[展示开屏]", GUILayout.Drawn);
        Assert.NotNull(GameObject.Find("TJAP"));
    }

    [Fact]
    public void EscapeQuitsThroughTheJavaSide()
    {
        Open();
        Program.Command("key escape");
        Assert.Equal("com.tjap.Manager.quitGame()", Java().Last());
    }

    [Fact]
    public void OnlyTheLatestCallbackOfAKindRunsAndAnUnreadableMessageIsAnError()
    {
        Open();
        List<string> ran = new List<string>();
        ADCallBack first = new ADCallBack(), second = new ADCallBack();
        first.Add(TJAP.ADSTATE.onADClosed, () => ran.Add("first"));
        second.Add(TJAP.ADSTATE.onADClosed, () => ran.Add("second"));
        TJAP.Instance.ShowInsert(first);
        // A second ShowInsert replaces the first callback, so only "second" runs on close.
        TJAP.Instance.ShowInsert(second);
        Program.Command("send TJAP OnADCallBack Insert|onADClosed");
        // An unknown kind such as "Video" is logged as an error and triggers no handler.
        Program.Command("send TJAP OnADCallBack Video|closed");
        Assert.Equal(new[] { "second" }, ran);
        Assert.StartsWith("Error: TJAP OnADCallBack Video|closed", TestHost.Log.Last());
        Assert.DoesNotContain("广告回调信息： 接收到Banner广告", TestHost.Log);
    }

    [Fact]
    public void ManagerKeysByInstanceAndGivesAnEmptyCallbackForAnUnknownOrClearedKey()
    {
        TestHost.Fresh();
        ADCallBack cb = new ADCallBack();
        string key = ADCallBackManager.Set(cb);
        // Setting the same instance twice returns the same key.
        Assert.Equal(key, ADCallBackManager.Set(cb));
        Assert.Same(cb, ADCallBackManager.Get(key, true));
        // Get with true returns the stored instance, while a plain Get returns a different object.
        // An unknown key or a null callback gives an empty callback.
        Assert.NotSame(cb, ADCallBackManager.Get(key));
        Assert.Empty(ADCallBackManager.Get("id-none").callbacks);
        Assert.Empty(ADCallBackManager.Get(ADCallBackManager.Set(null)).callbacks);
    }

    [Fact]
    public void AddAppendsAndRunRemovesTheHandlerBeforeRunningIt()
    {
        TestHost.Fresh();
        List<string> ran = new List<string>();
        ADCallBack cb = new ADCallBack();
        cb.Add("k", () => ran.Add("a"));
        cb.Add("k", () => ran.Add("b"));
        cb.Run("k");
        cb.Run("k");
        Action again = null;
        // The handler adds itself back while it runs. It still runs on the next Run, which shows
        // the handler was removed before it was called.
        again = () => { ran.Add("again"); cb.Add("r", again); };
        cb.Add("r", again);
        cb.Run("r");
        cb.Run("r");
        Assert.Equal(new[] { "a", "b", "again", "again" }, ran);
    }
}

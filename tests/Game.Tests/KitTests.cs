/*
 * Exercises the TJDK host object and the TJGsa and TJCfg facades through providers attached to it
 * as components. Each test starts with TestHost.Fresh() and then builds TJDK either from a
 * registered "TJDK" prefab or from a scene object that is already there. RecordingGsa writes each
 * call it receives into one static list. ThrowingGsa throws on every call, which shows that one
 * failing provider does not stop the others. TJCfg keeps its ratios, module states and waiting
 * queue as static state, so each test resets it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VELMENEX.DevKit;
using Xunit;

/// <summary>
/// A provider that records each event as "TypeName Kind id" and counts its OnInit calls. It uses
/// GetType().Name, so a subclass records its own name.
/// </summary>
public class RecordingGsa : TJGsa.Api
{
    /// <summary>
    /// All instances and subclasses share this one static list, and it survives between tests. A
    /// test that reads it must call Clear() first.
    /// </summary>
    public static List<string> Got = new List<string>();
    public int inits;

    public override void OnInit() { inits++; }
    public override void Event(TJGsa.Param param) { Got.Add(GetType().Name + " Event " + param.id); }
    public override void EventBegin(TJGsa.Param param) { Got.Add(GetType().Name + " EventBegin " + param.id); }
    public override void EventEnd(TJGsa.Param param) { Got.Add(GetType().Name + " EventEnd " + param.id); }
    public override void LevelStart(TJGsa.Param param) { Got.Add(GetType().Name + " LevelStart " + param.id); }
    public override void LevelFinish(TJGsa.Param param) { Got.Add(GetType().Name + " LevelFinish " + param.id); }
    public override void LevelFail(TJGsa.Param param) { Got.Add(GetType().Name + " LevelFail " + param.id); }
}

/// <summary>
/// Every event throws. The fan-out test uses it to show the exception is logged and the remaining
/// providers are still called.
/// </summary>
public class ThrowingGsa : TJGsa.Api
{
    public override void Event(TJGsa.Param param) { throw new InvalidOperationException("provider down"); }
    public override void EventBegin(TJGsa.Param param) { throw new InvalidOperationException(); }
    public override void EventEnd(TJGsa.Param param) { throw new InvalidOperationException(); }
    public override void LevelStart(TJGsa.Param param) { throw new InvalidOperationException(); }
    public override void LevelFinish(TJGsa.Param param) { throw new InvalidOperationException(); }
    public override void LevelFail(TJGsa.Param param) { throw new InvalidOperationException(); }
}

/// <summary>
/// Records under the name "SecondGsa". This gives a second recording provider whose lines can be
/// told apart from RecordingGsa's.
/// </summary>
public class SecondGsa : RecordingGsa
{
}

public class KitTests
{
    [Fact]
    public void TjdkIsOneObjectNamedTjdkBuiltFromThePrefab()
    {
        TestHost.Fresh();
        GameObject prefab = Engine.Prefab("TJDK", typeof(RecordingGsa));
        Resources.Add("TJDK", prefab);
        // The first read builds a copy of the prefab named "TJDK". Later reads return that same
        // object, which is also what GameObject.Find locates.
        GameObject go = TJDK.GO;
        Assert.Equal("TJDK", go.name);
        Assert.NotSame(prefab, go);
        Assert.Same(go, TJDK.GO);
        Assert.Same(go, GameObject.Find("TJDK"));
        Assert.NotNull(go.GetComponent<RecordingGsa>());
    }

    [Fact]
    public void TjdkReusesASceneObjectWhoseNameHoldsTjdk()
    {
        TestHost.Fresh();
        // A scene object whose name contains "TJDK" is adopted as TJDK.GO instead of a new copy,
        // and its name is trimmed to "TJDK".
        GameObject placed = new GameObject("TJDK(Clone)");
        Assert.Same(placed, TJDK.GO);
        Assert.Equal("TJDK", placed.name);
    }

    [Fact]
    public void GetComponentsWithInitRunsOnInitOnce()
    {
        TestHost.Fresh();
        RecordingGsa first = TJDK.GO.AddComponent<RecordingGsa>();
        SecondGsa second = TJDK.GO.AddComponent<SecondGsa>();
        // The first call runs OnInit on each provider. The second returns the same components in
        // the order they were added, without running OnInit again.
        TJDK.GetComponentsWithInit<TJGsa.Api>();
        TJGsa.Api[] apis = TJDK.GetComponentsWithInit<TJGsa.Api>();
        Assert.Equal(new TJGsa.Api[] { first, second }, apis);
        Assert.Equal(1, first.inits);
        Assert.Equal(1, second.inits);
    }

    [Fact]
    public void GsaEventsReachEveryProviderWhenOneThrows()
    {
        TestHost.Fresh();
        RecordingGsa.Got.Clear();
        TJDK.GO.AddComponent<RecordingGsa>();
        TJDK.GO.AddComponent<ThrowingGsa>();
        TJDK.GO.AddComponent<SecondGsa>();
        TJGsa.Param p = new TJGsa.Param { id = "L1" };
        TJGsa.Event(p);
        TJGsa.EventBegin(p);
        TJGsa.EventEnd(p);
        TJGsa.LevelStart(p);
        TJGsa.LevelFinish(p);
        TJGsa.LevelFail(p);
        List<string> want = new List<string>();
        // For each kind, the expected lines are RecordingGsa then SecondGsa. ThrowingGsa sits
        // between them in component order and adds nothing, but its message must appear in the
        // log.
        foreach (string e in new[] { "Event", "EventBegin", "EventEnd", "LevelStart", "LevelFinish", "LevelFail" })
            want.AddRange(new[] { "RecordingGsa " + e + " L1", "SecondGsa " + e + " L1" });
        Assert.Equal(want, RecordingGsa.Got);
        Assert.Contains(TestHost.Log, l => l.Contains("provider down"));
    }

    [Fact]
    public void CfgDefaultsRatioAndModuleStateAndClampsTheRatio()
    {
        TestHost.Fresh();
        Assert.Equal(0.5f, TJCfg.GetAdsRatio("no such type"));
        // A ratio of 3 is clamped to 1, and a type that was never set reads as 0.5.
        TJCfg.SetAdsRatio("clamped", 3f);
        Assert.Equal(1f, TJCfg.GetAdsRatio("clamped"));
        Assert.True(TJCfg.GetModuleState("no such module"));
        TJCfg.SetModuleState(TJCfg.ModuleType.wugan.ToString(), "off");
        // The state value is matched by case: "off" turns wugan off, but "OFF" leaves gdt on.
        TJCfg.SetModuleState(TJCfg.ModuleType.gdt.ToString(), "OFF");
        Assert.False(TJCfg.GetModuleState(TJCfg.ModuleType.wugan));
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.gdt));
    }

    [Fact]
    public void WaitForDataHoldsItsQueueWhileAConfigProviderWaits()
    {
        TestHost.Fresh();
        List<string> ran = new List<string>();
        // With no TJCfg.Api on TJDK, the action runs at once.
        TJCfg.WaitForData(() => ran.Add("no provider"));
        Assert.Equal(new[] { "no provider" }, ran);

        TJDK.GO.AddComponent<TJCfg.Api>();
        TJCfg.WaitForData(() => ran.Add("a"));
        // The throwing action is run later in its queued turn. Its failure does not stop "b".
        TJCfg.WaitForData(() => throw new InvalidOperationException());
        TJCfg.WaitForData(() => ran.Add("b"));
        Assert.Equal(new[] { "no provider" }, ran);

        // Once config is true, WaitForData(null) drains the queue in order. The second call finds
        // the queue empty, so nothing runs twice.
        TJCfg.config = true;
        TJCfg.WaitForData(null);
        TJCfg.WaitForData(null);
        Assert.Equal(new[] { "no provider", "a", "b" }, ran);
    }

    [Fact]
    public void PlayerIdIsEmptyWhenNoProviderGivesOne()
    {
        TestHost.Fresh();
        // The prefab carries an Account.Manager. With no provider supplying an id, PlayerId reads
        // "", and a log line names APlayerId as abstract.
        Resources.Add("TJDK", Engine.Prefab("TJDK", typeof(VELMENEX.DevKit.Game.Account.Manager)));
        Assert.Equal("", VELMENEX.DevKit.Game.Account.Manager.PlayerId);
        Assert.Contains(TestHost.Log, l => l.Contains("APlayerId") && l.Contains("abstract"));
    }
}

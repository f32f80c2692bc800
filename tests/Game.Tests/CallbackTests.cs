/*
 * Checks CallbackInfo, which keeps one table of callbacks per key and per arity (zero to four
 * arguments). Set replaces a key's callbacks, Add appends, and Run invokes them all. Clone gives a
 * copy that later changes to the original do not reach. CallbackManager stores CallbackInfo
 * objects under generated keys and drops entries older than 300 seconds of unscaled time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CallbackTests
{
    [Fact]
    public void SetReplacesAddAppendsAndRunRunsAllEvenWhenOneThrows()
    {
        TestHost.Fresh();
        List<string> ran = new List<string>();
        CallbackInfo cbi = new CallbackInfo();
        // The second Set replaces "old", so it never runs.
        cbi.Set("k", () => ran.Add("old"));
        cbi.Set("k", () => ran.Add("a"));
        // This callback throws, yet "b" after it still runs.
        cbi.Add("k", () => throw new InvalidOperationException());
        cbi.Add("k", () => ran.Add("b"));
        // The clone is taken before the last Set, so running it yields "a" and "b", not "after
        // clone".
        CallbackInfo clone = cbi.Clone();
        cbi.Set("k", () => ran.Add("after clone"));
        clone.Run("k");
        Assert.Equal(new[] { "a", "b" }, ran);
    }
}

public class CallbackArityAndManagerTests
{
    [Fact]
    public void EachArityHasItsOwnTableAndNullKeyReadsAsEmpty()
    {
        TestHost.Fresh();
        List<string> ran = new List<string>();
        CallbackInfo cbi = new CallbackInfo();
        cbi.Set("k", () => ran.Add("0"));
        cbi.Add<int>("k", i => ran.Add("1:" + i));
        cbi.Add<int, string>("k", (i, s) => ran.Add("2:" + i + s));
        cbi.Add<int, int, int>("k", (a, b, c) => ran.Add("3:" + (a + b + c)));
        cbi.Add<int, int, int, int>("k", (a, b, c, d) => ran.Add("4:" + (a + b + c + d)));
        cbi.Set("", () => ran.Add("empty"));
        cbi.Run<int>("k", 7);
        // The arity-one table holds an int callback, so a string argument finds no match and runs
        // nothing.
        cbi.Run<string>("k", "wrong T");
        cbi.Run<int, string>("k", 1, "x");
        // The type arguments are inferred as three ints, so this hits the arity-three table: 1+2+3
        // gives "3:6".
        cbi.Run("k", 1, 2, 3);
        cbi.Run("k", 1, 2, 3, 4);
        // A null key reads as the empty key, so the callback set under "" runs. An unknown key
        // runs nothing.
        cbi.Run(null);
        cbi.Run("unknown");
        Assert.Equal(new[] { "1:7", "2:1x", "3:6", "4:10", "empty" }, ran);
    }

    [Fact]
    public void ManagerDropsKeysOlderThan300SecondsOfUnscaledTime()
    {
        TestHost.Fresh();
        CallbackInfo old = new CallbackInfo();
        string oldKey = CallbackManager.Set(old);
        // With time scale zero, scaled time stands still, so the expiry below can only come from
        // unscaled time.
        Time.timeScale = 0;
        // The test treats 60 steps as one second, so this is 200 seconds.
        Engine.Run(200 * 60);
        CallbackInfo young = new CallbackInfo();
        string youngKey = CallbackManager.Set(young);
        Assert.Same(old, CallbackManager.Get(oldKey));
        // 101 more seconds puts old at 301 seconds, past 300, and young at 101.
        Engine.Run(101 * 60);
        // A Set, even of null, is where the expiry takes effect in this test.
        CallbackManager.Set(null);
        // The expired key now yields some other object, not old.
        Assert.NotSame(old, CallbackManager.Get(oldKey));
        Assert.Same(young, CallbackManager.Get(youngKey));
        // An unknown key returns a non-null object rather than null.
        Assert.NotNull(CallbackManager.Get("no such key"));
    }
}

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
        cbi.Set("k", () => ran.Add("old"));
        cbi.Set("k", () => ran.Add("a"));
        cbi.Add("k", () => throw new InvalidOperationException());
        cbi.Add("k", () => ran.Add("b"));
        CallbackInfo clone = cbi.Clone();
        cbi.Set("k", () => ran.Add("after clone"));
        clone.Run("k");
        Assert.Equal(new[] { "a", "b" }, ran);
    }
}

using UnityEngine;

/// <summary>The Demo scene (also loaded as "AndroidDemo"): the Demo screen; TJSDK comes with its first use.</summary>
public static class DemoScene
{
    public static void Build()
    {
        new GameObject("Demo", typeof(Demo));
    }
}

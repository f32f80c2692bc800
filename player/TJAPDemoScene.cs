using UnityEngine;

/// <summary>The TJAPDemo scene: one object holding the demo's OnGUI screen.</summary>
public static class TJAPDemoScene
{
    public static void Build()
    {
        new GameObject("TJAPDemo").AddComponent<TJAPDemo>();
    }
}

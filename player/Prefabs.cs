using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The prefabs that the scripts load with Resources.Load, as the project's Resources folder held them.</summary>
public static class Prefabs
{
    public static void Register(IEnumerable<string> tjdk)
    {
        GameObject kit = Engine.Prefab("TJDK");
        foreach (string type in tjdk) kit.AddComponent(typeof(GameController).Assembly.GetType(type, true));
        Resources.Add("TJDK", kit);
    }
}

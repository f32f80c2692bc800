using System.Collections.Generic;
using UnityEngine;

/// <summary>The Game scene: the objects and inspector values that the game's scripts expect.</summary>
public static class GameScene
{
    public static void Build()
    {
    }
}

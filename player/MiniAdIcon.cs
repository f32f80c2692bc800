/*
 * Builds the promo icon UI in code: a canvas with Left and Right markers half a screen width
 * either side of centre, a TjminiCon holder, and the draggable icon with its close button. The
 * holder is kept inactive while DragIcon and TjminiCon get their references, then activated. It
 * also appends a line with the icon's sprite and position to Program.ExtraScreen whenever
 * Program.Visible reports the icon.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The floating promo icon of the game's UI: its canvas with the left and right edge markers, TjminiCon,
/// and the icon (Image, Button, DragIcon) with its close button.</summary>
public static class MiniAdIcon
{
    public static void Build()
    {
        GameObject canvas = new GameObject("PromoCanvas", typeof(RectTransform), typeof(Canvas));
        RectTransform left = Child(canvas, "Left").GetComponent<RectTransform>();
        // On a screen 1080 wide, the markers sit at x -540 and 540.
        left.anchoredPosition = new Vector2(-Screen.width / 2f, 0);
        RectTransform right = Child(canvas, "Right").GetComponent<RectTransform>();
        right.anchoredPosition = new Vector2(Screen.width / 2f, 0);
        GameObject holder = Child(canvas, "TjminiCon");
        holder.SetActive(false);
        GameObject icon = Child(holder, "TjminiIcon", typeof(Image), typeof(Button));
        DragIcon drag = icon.AddComponent<DragIcon>();
        drag.canvas = canvas.GetComponent<RectTransform>();
        drag.left = left;
        drag.right = right;
        drag.button = icon.GetComponent<Button>();
        TjminiCon con = holder.AddComponent<TjminiCon>();
        con.tjminiIcon = icon.GetComponent<Image>();
        con.tjminiButton = icon.GetComponent<Button>();
        con.closeIcon = Child(icon, "Close", typeof(Image), typeof(Button)).GetComponent<Button>();
        holder.SetActive(true);
        Program.ExtraScreen += lines =>
        {
            if (Program.Visible(icon))
                lines.Add("promo icon: " + (con.tjminiIcon.sprite == null ? "(no sprite)" : con.tjminiIcon.sprite.name)
                    + " at " + drag.GetComponent<RectTransform>().anchoredPosition);
        };
    }

    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // RectTransform is always put first, so every child is a UI object even when no other
        // component is listed.
        GameObject go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}

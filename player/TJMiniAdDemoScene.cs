/*
 * Builds the demo scene in code: three hidden Image objects under one canvas, handed to a
 * TJMiniAdDemo component. Its ExtraScreen hook replaces any earlier one and lists each image that
 * has become enabled, with its sprite name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The TJMiniAdDemo scene: the demo's OnGUI buttons and the three images it fills.</summary>
public static class TJMiniAdDemoScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        Image[] images = new[] { "icon_image", "insert_image", "promo1_image" }.Select(name =>
        {
            GameObject go = new GameObject(name, typeof(RectTransform), typeof(Image));
            go.transform.SetParent(canvas.transform, false);
            Image image = go.GetComponent<Image>();
            // Hidden at start, so the hook lists only images the demo has enabled since.
            image.enabled = false;
            return image;
        }).ToArray();
        TJMiniAdDemo demo = new GameObject("TJMiniAdDemo").AddComponent<TJMiniAdDemo>();
        demo.icon_image = images[0];
        demo.insert_image = images[1];
        demo.promo1_image = images[2];
        Program.ExtraScreen = lines =>
        {
            foreach (Image image in images.Where(i => i != null && i.enabled))
                lines.Add(image.name + ": " + (image.sprite == null ? "(no sprite)" : image.sprite.name));
        };
    }
}

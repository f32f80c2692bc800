/*
 * Builds the H5Test scene: a tagged main camera carrying H5Test, plus a screen hook reporting each
 * H5Mgr canvas's render mode and camera. Prefab assembles the "Canvas(H5)" canvas holding a
 * labelled button that forwards clicks to H5Mgr.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The H5Test scene (the Main Camera with H5Test) and the "Canvas(H5)" prefab that H5Mgr loads.</summary>
public static class H5TestScene
{
    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(H5Test));
        // The tag lets Camera.main find this camera.
        cam.tag = "MainCamera";
        // Loading another scene clears this hook before that scene builds.
        Program.ExtraScreen = lines =>
        {
            foreach (H5Mgr mgr in Object.FindObjectsOfType<H5Mgr>())
            {
                Canvas canvas = mgr.GetComponent<Canvas>();
                // A canvas without a world camera prints "no camera".
                lines.Add(mgr.name + ": " + canvas.renderMode + " on " + (canvas.worldCamera == null ? "no camera" : canvas.worldCamera.name));
            }
        };
    }

    /// <summary>A canvas with H5Mgr and its button, whose click calls H5Mgr.Click.</summary>
    public static GameObject Prefab()
    {
        GameObject canvas = Engine.Prefab("Canvas(H5)", typeof(RectTransform), typeof(Canvas), typeof(H5Mgr));
        GameObject button = Engine.Prefab("Button", typeof(RectTransform), typeof(Image), typeof(Button));
        // Passing false keeps the button's local position, rotation and scale.
        button.transform.SetParent(canvas.transform, false);
        GameObject text = Engine.Prefab("Text", typeof(RectTransform), typeof(Text));
        text.transform.SetParent(button.transform, false);
        text.GetComponent<Text>().text = "Click";
        // H5Mgr.Instance is read when the button is clicked, not when the prefab is built.
        button.GetComponent<Button>().onClick.AddListener(() => H5Mgr.Instance.Click());
        return canvas;
    }
}

using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using BelviNia.TJIOS;

/// <summary>
/// The iOSDemo scene: a canvas with a button for each of iOSDemo's public methods, named after it (its
/// OnClick calls the method, and an exception is logged as Unity's event system does), the promo icon
/// image, and the web view component the scene holds.
/// </summary>
public static class iOSDemoScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas", typeof(Canvas));
        GameObject demo = new GameObject("iOSDemo", typeof(iOSDemo));
        foreach (MethodInfo m in typeof(iOSDemo).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 0))
        {
            GameObject button = new GameObject(m.Name, typeof(Button));
            button.transform.SetParent(canvas.transform);
            button.GetComponent<Button>().onClick.AddListener(() => demo.SendMessage(m.Name));
        }
        GameObject icon = new GameObject("IconPromo", typeof(Image));
        icon.transform.SetParent(canvas.transform);
        icon.SetActive(false);
        demo.GetComponent<iOSDemo>().iconPromoImage = icon.GetComponent<Image>();
        new GameObject("TJWebView", typeof(TJWebView));
    }
}

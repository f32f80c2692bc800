// Stand-in for the C# part of UniWebView (UniWebView, UniWebViewTransitionEdge), the in-app web view
// plugin. No page is rendered or fetched here: the view keeps the URL it was given and the log tells
// what it shows.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}

public class UniWebView : MonoBehaviour
{
    private string url;

    public void Load(string url, bool skipEncoding = false)
    {
        this.url = url;
        Debug.Log("UniWebView Load " + url);
    }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Debug.Log("UniWebView Show " + url + " from " + edge + " in " + duration + "s");
        completionHandler?.Invoke();
        return true;
    }
}

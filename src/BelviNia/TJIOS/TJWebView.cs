/*
 * Opens URLs in UniWebView components attached to one holder object created in Start. Each OpenUrl
 * call adds a new component that loads the page and slides in from the bottom over 0.35 seconds.
 */
using UnityEngine;

namespace BelviNia.TJIOS
{
    public class TJWebView : MonoSingleton<TJWebView>
    {


        GameObject webViewGameObject;

        void Start()
        {

            webViewGameObject = new GameObject("UniWebView");

        }




        public void OpenUrl(string url)
        {

            var webView = webViewGameObject.AddComponent<UniWebView>();
            webView.Load(url, false);
            webView.Show(false, UniWebViewTransitionEdge.Bottom, 0.35f, null);
        }
    }
}

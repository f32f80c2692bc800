/*
 * Exposes native iOS helpers: a share sheet and a message popup through __Internal functions, the
 * system store review prompt, and a developer page link in the App Store. Start loads AppleID and
 * DeveloperName from the SDK config.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

namespace BelviNia.TJIOS
{
    public class TJNativeiOS : MonoSingleton<TJNativeiOS>
    {

        public int AppleID;
        public string DeveloperName;

        [DllImport("__Internal")]
        private static extern void _NativeShare(string context, string url);

        [DllImport("__Internal")]
        private static extern void _ShowMessage(string message);

        void Start()
        {
            // AppleID is stored as a string in the config and parsed here, so a non-numeric value
            // throws FormatException in Start.
            AppleID = int.Parse((string)TJSDKBase.Instance.SDKConfig["TJNativeiOS"]["TJNativeiOS"]["AppleID"]);
            DeveloperName = (string)TJSDKBase.Instance.SDKConfig["TJNativeiOS"]["TJNativeiOS"]["DeveloperName"];
        }

        /// <summary>
        /// 系统分享
        /// </summary>
        /// <param name="context">文字</param>
        /// <param name="url">跳转链接</param>
        public void NativeShare(string context, string url)
        {
            _NativeShare(context, url);
        }

        /// <summary>
        /// 弹出评价
        /// </summary>
        public void FeedBack()
        {
            // Uses the system review prompt, so it needs no app ID.
            UnityEngine.iOS.Device.RequestStoreReview();
        }

        public void MoreGame(string developerName)
        {
            // Uses the parameter, not the DeveloperName field; e.g. "studio" is added as the last
            // segment of the itms-apps address.
            Application.OpenURL("itms-apps://itunes.com/apps/" + developerName);
        }

        public void ShowMessage(string message)
        {
            _ShowMessage(message);
        }

    }
}

using UnityEngine;
using UnityEngine.UI;

namespace BelviNia.TJIOS
{
    public class TJNativeiOS : MonoSingleton<TJNativeiOS>
    {

        public int AppleID;
        public string DeveloperName;

        /// <summary>
        /// Both values come from SDKConfig under TJNativeiOS.TJNativeiOS. AppleID goes through
        /// int.Parse, so a missing or non-numeric value throws here.
        /// </summary>
        void Start()
        {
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

        }

        /// <summary>
        /// 弹出评价
        /// </summary>
        public void FeedBack()
        {

        }

        public void MoreGame(string developerName)
        {

        }

        public void ShowMessage(string message)
        {

        }

    }
}

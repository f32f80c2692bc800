/*
 * Wraps a Java com.tjum.Social object for social sharing. Init creates it, sets the main key and
 * each platform key pair that is filled in, and registers OnShareResult as the result target. Each
 * Share call stores the caller's callback, replacing the one before. OnShareResult then parses the
 * pipe-separated status and calls that callback with true on success, or false on cancel or error.
 * Init must run first, because every other method uses jo.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
namespace BelviNia.EvviTec.UmShare
{
    public class UMShareAndroid : TJLogger
    {
        protected AndroidJavaObject jo;

        /// <summary>
        /// Holds one callback only, so only the most recent Share call's callback is notified.
        /// </summary>
        protected Action<Boolean> shareCallBack;

        /// <summary>
        /// key needs at least seven entries: 0 is the main key, 1–2 are for Platform.WEIXIN, 3–4
        /// for Platform.QQ and 5–6 for Platform.SINA. A key or pair is sent only when every part is
        /// non-null and non-empty.
        /// </summary>
        public void Init(params string[] key)
        {
            TJLog("友盟分享初始化");
            jo = new AndroidJavaObject("com.tjum.Social");

            if (key[0] != null && key[0] != "")
            {
                jo.Call("init", key[0]);
                TJLog("初始化友盟分享Key");
            }
            if (key[1] != null && key[1] != "" && key[2] != null && key[2] != "")
            {
                jo.Call("setKey", Platform.WEIXIN.ToString(), key[1], key[2]);
                TJLog("初始化微信分享");
            }
            if (key[3] != null && key[3] != "" && key[4] != null && key[4] != "")
            {
                jo.Call("setKey", Platform.QQ.ToString(), key[3], key[4]);
                TJLog("初始化QQ分享");
            }
            if (key[5] != null && key[5] != "" && key[6] != null && key[6] != "")
            {
                jo.Call("setKey", Platform.SINA.ToString(), key[5], key[6]);
                TJLog("初始化新浪分享");
            }
            // The callback target is registered after all keys are set.
            jo.Call("setCallBack", "TJSDK", "OnShareResult");
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="imageUri">本地图片地址，例如Application.persistentDataPath + "/default.png"</param>
        /// <param name="shareUrl">分享跳转地址</param>
        /// <param name="act">分享回调</param>
        public void Share(string title, string content, string imageUri, string shareUrl, Action<Boolean> act = null)
        {
            // Overwrites any pending callback; with a null act, results are only logged.
            shareCallBack = act;
            jo.Call("Share", title, content, imageUri, shareUrl);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="imageUri">本地图片地址，例如Application.persistentDataPath + "/default.png"</param>
        /// <param name="shareUrl">分享跳转地址</param>
        /// <param name="isAll">是否显示全部平台</param>
        /// <param name="act">分享回调</param>
        public void Share(string title, string content, string imageUri, string shareUrl, Boolean isAll, Action<Boolean> act = null)
        {
            shareCallBack = act;
            // isAll is passed straight through as a boolean argument.
            jo.Call("Share", title, content, imageUri, shareUrl, isAll);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="platform">平台。平台请参照 Platform </param>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="imageUri">本地图片地址，例如Application.persistentDataPath + "/default.png"</param>
        /// <param name="shareUrl">分享跳转地址</param>
        /// <param name="act">分享回调</param>
        public void Share(Platform platform, string title, string content, string imageUri, string shareUrl, Action<Boolean> act = null)
        {
            shareCallBack = act;
            // The platform travels as its enum name, e.g. "QQ".
            jo.Call("Share", platform.ToString(), title, content, imageUri, shareUrl);
        }

        /// <summary>
        /// 设置UM分享。（仅需要调用一次，可自定义每个平台的分享内容。如果不设置，采用默认参数分享，可手动克隆 share 布局文件）
        /// </summary>
        /// <param name="platform">平台。平台请参照 Platform </param>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="imageUri">外部图片地址，例如Application.persistentDataPath + "/default.png"</param>
        /// <param name="shareUrl">分享跳转地址</param>
        public void SetShare(Platform platform, string title, string content, string imageUri, string shareUrl)
        {
            // Sets per-platform content ahead of time and does not touch shareCallBack.
            jo.Call("SetShare", platform.ToString(), title, content, imageUri, shareUrl);
        }


        /// <summary>
        /// Expects "platform|state", or "platform|onError|message" for errors. For example,
        /// "QQ|onResult" logs success and calls back true, while "QQ|onCancel" calls back false.
        /// </summary>
        public void OnShareResult(string str)
        {
            TJLog("分享回调: " + str);
            string[] results = str.Split('|');
            // A string without '|' splits into one element, so reading results[1] throws
            // IndexOutOfRangeException.
            switch (results[1])
            {
                // onStart only logs; the caller hears nothing until a later state arrives.
                case "onStart":
                    TJLog(results[0] + "分享开始");
                    break;
                case "onResult":
                    TJLog(results[0] + "分享成功");
                    if (shareCallBack != null)
                        shareCallBack(true);
                    break;
                case "onCancel":
                    TJLog(results[0] + "分享取消");
                    if (shareCallBack != null)
                        shareCallBack(false);
                    break;
                case "onError":
                    // results[2] is read only in this branch, so only error messages need a third
                    // part.
                    TJLog(results[0] + "分享错误：" + results[2]);
                    if (shareCallBack != null)
                        shareCallBack(false);
                    break;
                default:
                    // Unknown states are logged, and the callback is not invoked.
                    TJLog("未知分享状态");
                    break;
            }
        }
    }
}

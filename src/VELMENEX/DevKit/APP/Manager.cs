/*
 * Holds the app id and channel on the shared TJDK object and builds a store link for the running
 * platform. It also declares abstract per-platform hooks for showing a message, asking for a
 * review and registering a background listener, each reached as a KBI singleton.
 */
using System;
using VELMENEX.DevKit;

using UnityEngine;

namespace VELMENEX.DevKit.APP
{
    public class Manager : KBI<Manager>
    {
        public string appid;
        public string channel;

        public static string AppUrl
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        return "https://itunes.apple.com/app/id" + instance.appid;
                    case RuntimePlatform.Android:
                        // Android uses the package identifier, not appid.
                        return "https://play.google.com/store/apps/details?id=" + Application.identifier;
                }
                return "https://www.baidu.com/";
            }
        }
    }

    public abstract class AShowMessage : KBI<AShowMessage>
    {
        public abstract void ShowMessage(string msg);
    }

    public abstract class AReviewApp : KBI<AReviewApp>
    {
        public abstract void ReviewApp(string appid);
    }

    public abstract class AAddBackgroundListener : KBI<AAddBackgroundListener>
    {
        public abstract void AddBackgroundListener(Action listener);
    }
}

// Stand-in for the C# part of Umeng's social (share and sign-in) Unity plugin on iOS (Umeng.Social).
// Signing in goes through the platform's own app, a sign-in service not rebuilt here: a platform signs
// the player in only when the host or a test has put it in Social.Accepting. A share goes out on a
// platform the player is signed in to, else it fails; its image is looked for at the path given, and the
// log says when there is none. Each call is written to the log; the callback is answered with code 200
// on success, as the SDK does, or -1 and the reason.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public class Social
    {
        public const int SUCCESS = 200;

        public delegate void AuthDelegate(string platform, int stCode, string errorMsg);

        public delegate void ShareDelegate(string platform, int stCode, string errorMsg);

        /// <summary>Set by the host or a test: the platforms whose app lets the player sign in.</summary>
        public static readonly HashSet<string> Accepting = new HashSet<string>();

        private static readonly HashSet<string> authorized = new HashSet<string>();

        /// <summary>A fresh start of the program: nobody is signed in.</summary>
        public static void Reset()
        {
            Accepting.Clear();
            authorized.Clear();
        }

        public static void Authorize(string platform, AuthDelegate callback)
        {
            Debug.Log("UmengSocial Authorize " + platform);
            if (Accepting.Contains(platform))
            {
                authorized.Add(platform);
                callback(platform, SUCCESS, "");
            }
            else
            {
                callback(platform, -1, "not signed in");
            }
        }

        public static void DeleteAuthorization(string platform, AuthDelegate callback)
        {
            Debug.Log("UmengSocial DeleteAuthorization " + platform);
            authorized.Remove(platform);
            callback(platform, SUCCESS, "");
        }

        public static bool IsAuthorized(string platform)
        {
            return authorized.Contains(platform);
        }

        /// <summary>The share panel: the player picks the first of the platforms he is signed in to.</summary>
        public static void OpenShareWithImagePath(string[] platforms, string text, string imagePath, string title, string targetUrl, ShareDelegate callback)
        {
            Debug.Log("UmengSocial share panel " + string.Join(",", platforms));
            DirectShare(platforms.FirstOrDefault(IsAuthorized) ?? platforms[0], text, imagePath, title, targetUrl, callback);
        }

        public static void DirectShare(string platform, string text, string imagePath, string title, string targetUrl, ShareDelegate callback)
        {
            Debug.Log("UmengSocial DirectShare " + platform + " " + title + ": " + text + " " + imagePath + " " + targetUrl + (File.Exists(imagePath) ? "" : " (no image)"));
            if (IsAuthorized(platform)) callback(platform, SUCCESS, "");
            else callback(platform, -1, "not signed in");
        }
    }
}

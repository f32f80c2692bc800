// Stand-in for the C# part of the Heyzap ads SDK (namespace Heyzap: HeyzapAds, HZBannerAd,
// HZBannerShowOptions, HZVideoAd, HZInterstitialAd, HZIncentivizedAd). The ad service is not rebuilt:
// each call is written to the log. As the plugin does, Start puts a receiver object for each ad kind in
// the scene ("HZBannerAd", "HZVideoAd", "HZInterstitialAd", "HZIncentivizedAd"); the native side
// reports an ad's states to it with UnitySendMessage(kind, "SetCallback", "state,tag"): the host's
// `send`. An ad is available from its "available" state until it shows or fails.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap Start " + publisherId + " " + options);
            HZAd.Receiver("HZBannerAd");
            HZAd.Receiver("HZVideoAd");
            HZAd.Receiver("HZInterstitialAd");
            HZAd.Receiver("HZIncentivizedAd");
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap ShowMediationTestSuite");
        }
    }

    /// <summary>The receiver of one ad kind's states: its listener and whether an ad is ready.</summary>
    public class HZAd : MonoBehaviour
    {
        public delegate void AdDisplayListener(string state, string tag);

        private AdDisplayListener listener;
        private bool available;

        internal static void Receiver(string kind)
        {
            if (GameObject.Find(kind) == null) Object.DontDestroyOnLoad(new GameObject(kind, typeof(HZAd)));
        }

        private static HZAd Of(string kind)
        {
            GameObject go = GameObject.Find(kind);
            return go == null ? null : go.GetComponent<HZAd>();
        }

        internal static void Listen(string kind, AdDisplayListener listener)
        {
            Of(kind).listener = listener;
        }

        internal static bool IsAvailable(string kind)
        {
            HZAd ad = Of(kind);
            return ad != null && ad.available;
        }

        internal static void Call(string kind, string what)
        {
            Debug.Log("Heyzap " + kind + "." + what);
        }

        void SetCallback(string message)
        {
            string[] p = message.Split(',');
            if (p[0] == "available") available = true;
            if (p[0] == "show" || p[0] == "failed" || p[0] == "fetch_failed") available = false;
            if (listener != null) listener(p[0], p.Length > 1 ? p[1] : "");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            HZAd.Call("HZBannerAd", "ShowWithOptions " + (options ?? new HZBannerShowOptions()).Position);
        }

        public static void Hide()
        {
            HZAd.Call("HZBannerAd", "Hide");
        }

        public static void Destroy()
        {
            HZAd.Call("HZBannerAd", "Destroy");
        }

        public static void SetDisplayListener(HZAd.AdDisplayListener listener)
        {
            HZAd.Listen("HZBannerAd", listener);
        }
    }

    public class HZVideoAd
    {
        public static void Show()
        {
            HZAd.Call("HZVideoAd", "Show");
        }

        public static bool IsAvailable()
        {
            return HZAd.IsAvailable("HZVideoAd");
        }
    }

    public class HZInterstitialAd
    {
        public static void Show()
        {
            HZAd.Call("HZInterstitialAd", "Show");
        }

        public static bool IsAvailable()
        {
            return HZAd.IsAvailable("HZInterstitialAd");
        }

        public static void SetDisplayListener(HZAd.AdDisplayListener listener)
        {
            HZAd.Listen("HZInterstitialAd", listener);
        }
    }

    public class HZIncentivizedAd
    {
        public static void Show()
        {
            HZAd.Call("HZIncentivizedAd", "Show");
        }

        public static bool IsAvailable()
        {
            return HZAd.IsAvailable("HZIncentivizedAd");
        }

        public static void SetDisplayListener(HZAd.AdDisplayListener listener)
        {
            HZAd.Listen("HZIncentivizedAd", listener);
        }
    }
}

/*
 * Routes the game's ads, payment, sharing and analytics calls to the adapters listed in the
 * SDKConfig resource. Adapters are created by reflection from the group and class names in that
 * JSON, and each receives its parameter values in document order. On iOS most calls go to the iOS
 * half of this partial class instead, and on platforms other than Android and iOS no adapter
 * exists. Callbacks from native code arrive as messages on the TJSDK object; ad callbacks go to
 * every ad adapter, and the others go to the single payment, share or awake handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using BelviNia.Rate;
using BelviNia.TJIOS;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Pay;
using BelviNia.EvviTec.UmShare;
using BelviNia.EvviTec.Analyze;
using BelviNia.EvviTec.Tools;
using TJAnalyze = BelviNia.EvviTec.Analyze.TJAnalyze;

/// <summary>
/// SDK 总入口：挂在名为 "TJSDK" 的物体上（Java 端按这个名字回调）。
/// Setup 读 Resources 里的 SDKConfig（分组 → 类名 → 参数），在安卓上创建配置里的渠道适配器，
/// 并按参数顺序调用它们的 Init。
/// </summary>
public partial class TJSDKBase : MonoBehaviour
{
    private static TJSDKBase instance;

    /// <summary>
    /// The first access creates the object, keeps it across scene loads and runs Setup, so the
    /// config is read once per run.
    /// </summary>
    public static TJSDKBase Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("TJSDK");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TJSDKBase>();
                instance.Setup();
            }
            return instance;
        }
    }

    public JsonData SDKConfig;

    /// <summary>分享跳转地址（SDKConfig 的 sharePath）</summary>
    public string sharePath;

    private List<AdsBase> ads = new List<AdsBase>();
    private List<AnalyzeBase> analyzes = new List<AnalyzeBase>();
    private PayBase pay;
    private UMShareAndroid share;
    private AwakeAds awake;
    private AdLocation adLocation = new AdLocation();

    public bool hasAds { get { return ads.Count > 0; } }
    public bool hasPay { get { return pay != null; } }
    public bool hasShare { get { return share != null; } }
    public bool hasAnalyze { get { return analyzes.Count > 0; } }

    public void Setup()
    {
        // A loaded config means Setup has already run, so a second call returns here.
        if (SDKConfig != null) return;
        SDKConfig = JsonMapper.ToObject(Resources.Load<TextAsset>("SDKConfig").text);
        if (SDKConfig.Keys.Contains("sharePath")) sharePath = (string)SDKConfig["sharePath"];
        if (iOS) SetupIOS();
        // After the iOS setup, everything below runs only on Android. Other platforms end with
        // empty adapter lists, so hasAds and the other flags report false.
        if (Application.platform != RuntimePlatform.Android) return;

        foreach (string name in Names("Ads"))
        {
            AdsBase ad = (AdsBase)Create("Ads", name);
            ads.Add(ad);
            ad.Init(Keys("Ads", name));
        }
        foreach (string name in Names("Pay"))
        {
            // Every listed payment adapter is created and initialised, and the last one stays in
            // pay. UmShare and Awake work the same way.
            pay = (PayBase)Create("Pay", name);
            pay.Init(Keys("Pay", name));
        }
        foreach (string name in Names("UmShare"))
        {
            share = (UMShareAndroid)Create("UmShare", name);
            share.Init(Keys("UmShare", name));
        }
        foreach (string name in Names("Analyze"))
        {
            AnalyzeBase analyze = (AnalyzeBase)Create("Analyze", name);
            analyzes.Add(analyze);
            analyze.Init(Keys("Analyze", name));
        }
        foreach (string name in Names("Awake"))
        {
            awake = new AwakeAds();
            // AwakeAds receives only the first parameter value of its entry.
            awake.Init(Keys("Awake", name)[0]);
        }
    }

    private IEnumerable<string> Names(string group)
    {
        // A missing group yields no names, so that kind of adapter is not created.
        return SDKConfig.Keys.Contains(group) ? SDKConfig[group].Keys : new string[0];
    }

    private string[] Keys(string group, string name)
    {
        JsonData keys = SDKConfig[group][name];
        // Parameter values come in the order their keys appear, and a null JSON value becomes a
        // null string.
        return keys.Keys.Select(k => keys[k]?.ToString()).ToArray();
    }

    private static object Create(string group, string name)
    {
        Debug.Log("TJSDK---初始化 " + name);
        // Group "Ads" and name "Foo" resolve to BelviNia.EvviTec.Ads.Foo. An unknown name throws
        // instead of returning null.
        return Activator.CreateInstance(Type.GetType("BelviNia.EvviTec." + group + "." + name, true));
    }

    public void QuitGame()
    {
        foreach (TJAnalyze analyze in analyzes.OfType<TJAnalyze>()) analyze.QuitGame();
        // When a payment adapter exists, exiting is left to it; otherwise TJTools quits.
        if (pay != null) pay.OnExitGame();
        else TJTools.Instance.QuitGame();
    }

    public void RateGame(RateApp.Channel channel)
    {
        // App Store goes to the native iOS feedback call, and every other channel takes the market
        // path below.
        if (channel == RateApp.Channel.appstore) { TJNativeiOS.Instance.FeedBack(); return; }
        Debug.Log("TJSDK---评价游戏：" + channel);
        // 各渠道的应用商店都接 market 链接，打开手机上的商店
        TJTools.Instance.OpenUrl("market://details?id=" + Application.identifier);
    }

    #region 广告
    /// <summary>先找已加载好的广告，都没有就交给第一个广告，由它回调无广告</summary>
    private AdsBase Pick(Func<AdsBase, bool> ready)
    {
        foreach (AdsBase ad in ads)
        {
            // The first adapter whose check passes wins, so the order in the config sets priority.
            if (ready(ad)) return ad;
        }
        // When no adapter is ready, the first one still gets the call. With no adapters at all
        // this is null, and the ?. callers do nothing.
        return ads.FirstOrDefault();
    }

    public void ShowBanner(Action<bool> ac = null)
    {
        if (iOS) { ShowBannerIOS(ac); return; }
        // Banner and awake ads always go to the first adapter.
        ads.FirstOrDefault()?.ShowBanner(ac);
    }

    public void CloseBanner()
    {
        if (iOS) { TJHeyzap.Instance.HideBanner(); return; }
        ads.FirstOrDefault()?.CloseBanner();
    }

    public void ShowInsert(Action<bool> ac, CallBackInfo cbi = null)
    {
        if (iOS) { ShowInsertIOS(ac, cbi); return; }
        Pick(ad => ad.IsInsertReady())?.ShowInsert(ac);
    }

    public void ShowSplash(Action<bool> ac, CallBackInfo cbi = null)
    {
        Pick(ad => ad.IsSplashReady())?.ShowSplash(ac);
    }

    public void ShowIncent(Action<bool> ac)
    {
        if (iOS) { ShowIncentIOS(ac); return; }
        Pick(ad => ad.IsIncentReady())?.ShowIncent(ac);
    }

    public void ShowAwake(Action<bool> ac = null)
    {
        ads.FirstOrDefault()?.ShowAwake(ac);
    }

    public bool IsInsertReady()
    {
        return ads.Any(ad => ad.IsInsertReady());
    }

    public bool IsIncentReady()
    {
        return ads.Any(ad => ad.IsIncentReady());
    }

    public bool IsSplashReady()
    {
        return ads.Any(ad => ad.IsSplashReady());
    }

    public AdLocation.AdLocState GetAdLocState()
    {
        return adLocation.state;
    }

    // Java 回调
    void OnADReciever(string result)
    {
        // Both callback names pass the same string to every ad adapter.
        foreach (AdsBase ad in ads) ad.OnADCallBack(result);
    }

    void OnADCallBack(string result)
    {
        foreach (AdsBase ad in ads) ad.OnADCallBack(result);
    }

    // AppLovin 的事件回到 SetUnityAdListener 指定的物体上
    void onAppLovinEventReceived(string result)
    {
        OnADCallBack(result);
    }

    void InitSuccess()
    {
        foreach (AdsBase ad in ads) ad.InitSuccess();
    }

    void InitFail()
    {
        foreach (AdsBase ad in ads) ad.InitFail();
    }

    void OnAwakeResult(string result)
    {
        awake.OnAwakeResult(result);
    }

    void OnAdLocation(string result)
    {
        Debug.Log("TJSDK---广告地区：" + result);
        // Parsed with Enum.Parse, which is case-sensitive here and throws on text it cannot match.
        adLocation.state = (AdLocation.AdLocState)Enum.Parse(typeof(AdLocation.AdLocState), result);
    }
    #endregion

    #region 支付
    void OnPayResult(string result)
    {
        pay.OnPayResult(result);
    }

    public void OnPayReciever(string result)
    {
        pay.OnPayResult(result);
    }
    #endregion

    #region 分享
    public void Share(string title, string content, string imageUri, string shareUrl, Action<bool> act, Action onClose = null)
    {
        if (iOS) { ShareIOS(title, content, imageUri, shareUrl, act, onClose); return; }
        share.Share(title, content, imageUri, shareUrl, act);
    }

    public void Share(Platform platform, string title, string content, string imageUri, string shareUrl, Action<bool> act)
    {
        if (iOS) { ShareIOS(platform, title, content, imageUri, shareUrl, act); return; }
        share.Share(platform, title, content, imageUri, shareUrl, act);
    }

    void OnShareResult(string result)
    {
        share.OnShareResult(result);
    }
    #endregion

    #region 统计
    public void AnalyzeEvent(string eventName, Dictionary<string, string> dict = null)
    {
        if (iOS) { BelviNia.TJIOS.TJAnalyze.Instance.Events(eventName, dict); return; }
        // Only TJAnalyze adapters receive events and payments; other analytics adapters are
        // skipped.
        foreach (TJAnalyze analyze in analyzes.OfType<TJAnalyze>()) analyze.Events(eventName, dict);
    }

    public void AnalyzePay(string price, string productName)
    {
        foreach (TJAnalyze analyze in analyzes.OfType<TJAnalyze>()) analyze.Pay(price, productName, null);
    }
    #endregion
}

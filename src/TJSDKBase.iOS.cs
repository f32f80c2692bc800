/*
 * Implements the iOS side of TJSDKBase: each call goes straight to a singleton from BelviNia.TJIOS
 * or to the Social class, with no adapter lists involved. Ad results come back through a
 * CallBackInfo, and Answer maps its result keys to true or false for the caller's Action<bool>.
 */
using System;
using UnityEngine;
using BelviNia.TJIOS;

/// <summary>
/// TJSDKBase 的 iOS 部分：每个接口交给 BelviNia.TJIOS 里做这件事的类，
/// 登录和分享交给友盟分享 SDK 的 C# 部分
/// </summary>
public partial class TJSDKBase
{
    private static bool iOS
    {
        // Checked at call time, so the same build picks its branch from the running platform.
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    /// <summary>iOS 上统计和 Heyzap 广告随 TJSDK 一起创建，在各自的 Start 里读 SDKConfig 初始化</summary>
    private void SetupIOS()
    {
        BelviNia.TJIOS.TJAnalyze.Instance.Setup();
        TJHeyzap.Instance.Setup();
    }

    #region 广告
    private void ShowBannerIOS(Action<bool> ac)
    {
        // For a banner, SHOW reports true and NOAD reports false.
        TJHeyzap.Instance.ShowBanner(Answer(new CallBackInfo(), ac, ADResult.SHOW, ADResult.NOAD));
    }

    private void ShowInsertIOS(Action<bool> ac, CallBackInfo cbi)
    {
        // For an interstitial, a caller's cbi is reused, and HIDE as true and NOAD as false are
        // added to it.
        TJHeyzap.Instance.ShowInterstitial(Answer(cbi ?? new CallBackInfo(), ac, ADResult.HIDE, ADResult.NOAD));
    }

    private void ShowIncentIOS(Action<bool> ac)
    {
        CallBackInfo cbi = Answer(new CallBackInfo(), ac, ADResult.REWARD, ADResult.NOREWARD);
        // For a rewarded ad, both NOREWARD and NOAD report false, so the caller also hears back
        // when no ad was available.
        if (ac != null) cbi.Add(ADResult.NOAD, () => ac(false));
        TJHeyzap.Instance.ShowIncentivized(cbi);
    }

    /// <summary>广告结果 yes 回调 true，no 回调 false</summary>
    private static CallBackInfo Answer(CallBackInfo cbi, Action<bool> ac, object yes, object no)
    {
        // Without a callback, the info is returned with nothing added.
        if (ac == null) return cbi;
        cbi.Add(yes, () => ac(true));
        cbi.Add(no, () => ac(false));
        return cbi;
    }
    #endregion

    #region 支付
    public void PayIOS(string goodID, Action<string, bool> callBack)
    {
        ApplePay.Instance.Pay(goodID, callBack);
    }

    public void RestorePay(Action<string, bool> callBack)
    {
        ApplePay.Instance.RestorePay(callBack);
    }
    #endregion

    #region 登录和分享
    public void AuthorizePlatform(Platform platform, Action<Platform, int, string> callBack)
    {
        // The callback receives the platform that was requested, not the one passed back.
        Umeng.Social.Authorize(platform.ToString(), (p, code, msg) => callBack(platform, code, msg));
    }

    public void DeleteAuthorizePlatform(Platform platform, Action<Platform, int, string> callBack)
    {
        Umeng.Social.DeleteAuthorization(platform.ToString(), (p, code, msg) => callBack(platform, code, msg));
    }

    public bool IsAuthorized(Platform platform)
    {
        return Umeng.Social.IsAuthorized(platform.ToString());
    }

    /// <summary>分享面板：iOS 上参数依次是内容、图片路径、标题、链接；分享有结果后面板关闭</summary>
    private void ShareIOS(string text, string imagePath, string title, string url, Action<bool> act, Action onClose)
    {
        // Every Platform name is offered in the panel.
        Umeng.Social.OpenShareWithImagePath(Enum.GetNames(typeof(Platform)), text, imagePath, title, url, (p, code, msg) =>
        {
            // Reports true only for the success code. onClose runs after act whatever the result.
            if (act != null) act(code == Umeng.Social.SUCCESS);
            if (onClose != null) onClose();
        });
    }

    private void ShareIOS(Platform platform, string text, string imagePath, string title, string url, Action<bool> act)
    {
        Umeng.Social.DirectShare(platform.ToString(), text, imagePath, title, url, (p, code, msg) =>
        {
            if (act != null) act(code == Umeng.Social.SUCCESS);
        });
    }
    #endregion

    #region 本地推送
    public void AddLocalNotification(int notifyTime, string message)
    {
        LocalPush.Instance.RegisterLocalNotification(notifyTime, message);
    }

    public void RemoveLocalNotification()
    {
        LocalPush.Instance.CancelLocalNotification();
    }
    #endregion

    #region GameCenter
    public void AuthenticateGameCenter(CallBackInfo cbi = null)
    {
        iOSGameCenter.Instance.Connect(cbi);
    }

    public void ReportScore(string leaderboardId, long score)
    {
        iOSGameCenter.Instance.ReportScore(leaderboardId, score);
    }

    public void ShowLeaderboard()
    {
        iOSGameCenter.Instance.ShowLeaderboard();
    }
    #endregion
}

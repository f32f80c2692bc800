/*
 * Button handlers for an iOS test scene, each forwarding to one SDK singleton. TJSDKBase handles
 * banners, platform login, sharing, notifications, rating, purchases and Game Center; TJNativeiOS
 * handles native dialogs; TJWebView opens pages; TJMain serves the promo icon. Start initialises
 * TJMain with the app key. The two share handlers capture the screen first and share only once the
 * image file exists. The promo pair passes along the icon item that ShowPromo caches.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using BelviNia;
using BelviNia.TJIOS;
using BelviNia.EvviTec.TJMiniAd;
using BelviNia.Rate;


public class iOSDemo : MonoBehaviour
{

    public Image iconPromoImage;
    /// <summary>
    /// Set by ShowPromo only when an icon is ready; until then, ClickPromo passes null to
    /// OpenIconUrl.
    /// </summary>
    private TJDataItem iconDataItem;
    private const string appKey = "YOUR_APP_KEY";

    void Start()
    {
        TJMain.Instance.Init(appKey);
    }

    void Update()
    {

    }

    public void ShowBanner()
    {
        TJSDKBase.Instance.ShowBanner();
    }

    public void HideBanner()
    {
        TJSDKBase.Instance.CloseBanner();
    }

    public void ShowVideo()
    {

    }

    public void ShowRewardVideo()
    { }

    public void ShowInterstitial()
    {

    }

    /// <summary>
    /// The callback's platform, code and message are ignored; only a log line shows that the
    /// callback ran.
    /// </summary>
    public void LoginQQ()
    {
        //测试授权
        TJSDKBase.Instance.AuthorizePlatform(Platform.QQ, (plat, code, msg) =>
        {
            Debug.Log("Login QQ");
        });
    }

    public void LoginWEIXIN()
    {
        //测试授权
        TJSDKBase.Instance.AuthorizePlatform(Platform.WEIXIN, (plat, code, msg) =>
        {
            Debug.Log("Login WEIXIN");
        });
    }

    public void LoginSINA()
    {
        //测试授权
        TJSDKBase.Instance.AuthorizePlatform(Platform.SINA, (plat, code, msg) =>
        {
            Debug.Log("Login SINA");
        });
    }

    /// <summary>
    /// Removes authorization for Platform.QQ only, whichever platform was used to log in.
    /// </summary>
    public void Logout()
    {
        //测试授权
        TJSDKBase.Instance.DeleteAuthorizePlatform(Platform.QQ, (plat, code, msg) =>
        {
            Debug.Log("Logout QQ");
        });
    }

    public bool IsLogined(Platform platform)
    {
        return TJSDKBase.Instance.IsAuthorized(platform);
    }

    public void ShowSharePanel()
    {
        // On mobile, a relative file name is saved under Application.persistentDataPath, at the end
        // of the frame. The path passed below must use the same file name: the old shot is deleted
        // and the share waits for the new one.
        File.Delete(Application.persistentDataPath + "/Sceenshot.png");
        ScreenCapture.CaptureScreenshot("Sceenshot.png");
        StartCoroutine(Share());
        // Checks once per frame (yield return null), so the share starts on the first frame after
        // the file appears.
        IEnumerator Share()
        {
            while (!File.Exists(Application.persistentDataPath + "/Sceenshot.png")) yield return null;
            TJSDKBase.Instance.Share("测试内容", Application.persistentDataPath+"/Sceenshot.png", "测试标题", "http://www.gamestudio.example", (bool flag) =>
            {
                Debug.Log("Show Share Panel");
            },
            ()=>{
                Debug.Log("关闭面板");
            });
        }
    }

    /// <summary>
    /// Uses the same capture-and-wait steps as ShowSharePanel, but targets Platform.QQ directly and
    /// registers no close callback.
    /// </summary>
    public void DirectShare()
    {
        File.Delete(Application.persistentDataPath + "/Sceenshot.png");
        ScreenCapture.CaptureScreenshot("Sceenshot.png");
        StartCoroutine(Share());
        IEnumerator Share()
        {
            while (!File.Exists(Application.persistentDataPath + "/Sceenshot.png")) yield return null;
            TJSDKBase.Instance.Share(Platform.QQ, "测试内容", Application.persistentDataPath + "/Sceenshot.png", "测试标题", "http://www.gamestudio.example", (bool flag) =>
            {
                Debug.Log("Direct Share");
            });
        }
    }


    public void AddLocalNotification()
    {
        TJSDKBase.Instance.AddLocalNotification(10, "测试推送");
    }

    public void RemoveLocalNotification()
    {
        TJSDKBase.Instance.RemoveLocalNotification();
    }

    public void RateApp()
    {
        // Channel.appstore selects the store that the rating request goes to.
        TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.appstore);
    }

    public void PayGoods()
    {
        TJSDKBase.Instance.PayIOS("com.belvinia.tcs.yy", (string goodID, bool flag) =>
        {
        });
    }

    public void RestorePay()
    {
        TJSDKBase.Instance.RestorePay((string goodID, bool flag) =>
        {
        });
    }

    public void ConnectGameCenter()
    {
        TJSDKBase.Instance.AuthenticateGameCenter();
    }

    public void ShowLeadBoard()
    {
        // The score is reported under the id "Score" right before the board opens.
        TJSDKBase.Instance.ReportScore("Score", 10);
        TJSDKBase.Instance.ShowLeaderboard();
    }

    public void ShowMessage()
    {
        TJNativeiOS.Instance.ShowMessage("message测试");
    }

    public void ShowNativeShare()
    {
        TJNativeiOS.Instance.NativeShare("原生测试", "http://www.baidu.com");
    }

    public void ShowFeedBack()
    {
        TJNativeiOS.Instance.FeedBack();
    }

    public void ShowMoreGame()
    {
        string appId = "sampleuser";
        TJNativeiOS.Instance.MoreGame(appId);
    }

    public void ShowWebView()
    {
        TJWebView.Instance.OpenUrl("http://www.baidu.com");
    }

    /// <summary>
    /// Acts only if the icon is ready: the item is cached for ClickPromo, its sprite is put on the
    /// Image, and ShowIconEvent is called. Otherwise, only a log line is written.
    /// </summary>
    public void ShowPromo()
    {
        Debug.Log("TJSDK ShowPromo ");
        if (TJMain.Instance.isIconReady())
        {
            iconPromoImage.gameObject.SetActive(true);
            iconDataItem = TJMain.Instance.GetIconData();
            iconPromoImage.sprite = iconDataItem.iconSprite;
            TJMain.Instance.ShowIconEvent();
        }
        else{
            Debug.Log("Icon 没有准备好");
        }
    }

    public void ClickPromo()
    {
        TJMain.Instance.OpenIconUrl(iconDataItem);
    }
}

/*
 * Immediate-mode GUI test page for the TJAP ad singleton. Each button builds a fresh ADCallBack
 * that maps state values (INITSTATE for init, ADSTATE for ads) to logging actions, then hands it
 * to the matching TJAP call. Readiness checks log the returned bool directly. Below the buttons,
 * the static TJAP.log string is shown in a scroll view and can be emptied. Escape, or the back
 * button, quits through TJAP.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BelviNia.EvviTec.Ads;

public class TJAPDemo : MonoBehaviour
{
    /// <summary>
    /// Header style for the log title; Start configures both styles before the first OnGUI pass
    /// uses them.
    /// </summary>
    GUIStyle guiStyle = new GUIStyle();                             //输出格式
    GUIStyle guiStyle2 = new GUIStyle();
    /// <summary>
    /// Scroll offset of the log view; OnGUI feeds it back on each pass so the position survives
    /// between frames.
    /// </summary>
    Vector2 scrollPos = Vector2.zero;                               //输出滚动

    private const string appKey = "YOUR_APP_KEY";

    // Use this for initialization
    void Start()
    {
        guiStyle.fontSize = 36;
        guiStyle.normal.textColor = Color.yellow;
        guiStyle2.fontSize = 30;
        guiStyle2.normal.textColor = Color.white;
        guiStyle2.wordWrap = true;
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("启动", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
        {
            // Pairs each init state with the action that logs it; a new ADCallBack is made on
            // every press.
            ADCallBack initCallBack = new ADCallBack();
            initCallBack.Add(TJAP.INITSTATE.InitSuccess, () => { Debug.Log("初始化成功"); });
            initCallBack.Add(TJAP.INITSTATE.InitFail, () => { Debug.Log("初始化失败"); });
            TJAP.Instance.Init(appKey, initCallBack);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("展示开屏", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
        {
            ADCallBack splashCallBack = new ADCallBack();
            splashCallBack.Add(TJAP.ADSTATE.onADExposure, () => { Debug.Log("开屏曝光"); });                     //开屏曝光事件，会收到回调
            splashCallBack.Add(TJAP.ADSTATE.onADClosed, () => { Debug.Log("开屏关闭"); });       //开屏关闭事件，会收到回调
            TJAP.Instance.ShowSplash(splashCallBack);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("展示Banner", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            ADCallBack bannerCallBack = new ADCallBack();
            bannerCallBack.Add(TJAP.ADSTATE.onADExposure, () => { Debug.Log("Banner曝光"); });                     //Banner曝光事件，会收到回调
            bannerCallBack.Add(TJAP.ADSTATE.onADClosed, () => { Debug.Log("Banner关闭"); });       //Banner关闭事件，会收到回调
            TJAP.Instance.ShowBanner(bannerCallBack);
        }
        if (GUILayout.Button("关闭Banner", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            TJAP.Instance.CloseBanner();
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("展示插屏", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            ADCallBack insertCallBack = new ADCallBack();
            insertCallBack.Add(TJAP.ADSTATE.onADExposure, () => { Debug.Log("插屏曝光"); });                     //插屏曝光事件，会收到回调
            insertCallBack.Add(TJAP.ADSTATE.onADClosed, () => { Debug.Log("插屏关闭"); });       //插屏关闭事件，会收到回调
            TJAP.Instance.ShowInsert(insertCallBack);
        }
        if (GUILayout.Button("检测插屏状态", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            bool readyStatus = TJAP.Instance.IsInsertReady();
            Debug.Log("插屏状态:" + readyStatus);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("展示激励视频", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            ADCallBack incentVideoCallBack = new ADCallBack();
            // Unlike the other formats, this one registers onADComplete and onADIncomplete, the
            // states that separate a finished video from an unfinished one.
            incentVideoCallBack.Add(TJAP.ADSTATE.onADComplete, () => { Debug.Log("激励视频完成"); });                     //激励视频完成事件，会收到回调
            incentVideoCallBack.Add(TJAP.ADSTATE.onADIncomplete, () => { Debug.Log("激励视频未完成"); });       //激励视频未完成事件，会收到回调
            TJAP.Instance.ShowIncentVideo(incentVideoCallBack);
        }
        if (GUILayout.Button("检测激励视频状态", GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10f)))
        {
            bool readyStatus = TJAP.Instance.isIncentVideoReady();
            Debug.Log("激励视频状态:" + readyStatus);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("返回主场景", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
        {
            // The scene is loaded by name, so a scene called AndroidDemo must be in the build's
            // scene list.
            SceneManager.LoadScene("AndroidDemo");
        }
        GUILayout.EndHorizontal();

        ////Log日志
        GUILayout.Space(30);
        GUILayout.Label("Log日志", guiStyle);
        GUILayout.Space(10);
        // The view is 98% of the screen wide and about a fifth of its height: Screen.height / 5.2f
        // on a 1920-pixel screen gives about 369 pixels.
        scrollPos = GUILayout.BeginScrollView(scrollPos, GUILayout.Width(Screen.width * 0.98f), GUILayout.Height(Screen.height / 5.2f));
        // TJAP.log is static, so its text outlives scene loads, and this label shows its current
        // content on every pass.
        GUILayout.Label(TJAP.log, guiStyle2);
        GUILayout.EndScrollView();
        GUILayout.Space(30);
        // This button sits outside any horizontal group, so it stands alone under the log at full
        // width.
        if (GUILayout.Button("清空日志", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
        {
            TJAP.log = string.Empty;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Escape also arrives from the Android back button, so pressing back quits through TJAP.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJAP.Instance.QuitGame();
        }
    }
}

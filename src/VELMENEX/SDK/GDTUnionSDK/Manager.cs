/*
 * Routes ad requests from the shared ad API to an Android Java object, and maps the text messages
 * it sends back onto one CallbackInfo per ad format. OnInit runs Init either at once or, when
 * shield is set, only after TJCfg data arrives and TJCfg.adOpen is true. Off Android, jo stays
 * null, so ADReady reports nothing ready. For interstitial types, ADReady probes three insert
 * formats and stores the winner in insertType, which ShowAD then reads to pick the matching Show
 * method. Each Show method stores its CallbackInfo in a field before calling into Java, so the
 * later message finds it.
 */
using System;
using VELMENEX.DevKit;
using UnityEngine;

namespace VELMENEX.SDK.GDTUnionSDK
{
    public class Manager : TJAds.Api
    {
        /// <summary>
        /// When true, initialization waits for TJCfg data and is skipped entirely if TJCfg.adOpen
        /// turns out false.
        /// </summary>
        public bool shield;

        /// <summary>
        /// Binds jo to the Java class's static instance field and calls its Init. Only Android has
        /// a case, so other platforms leave jo null.
        /// </summary>
        void Init()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.GDTUnionSDK.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");
                        }
                        jo.Call("Init");
                        break;
                    }
            }
        }

        public override void OnInit()
        {
            if (shield)
            {
                // The lambda runs once data is available. If TJCfg.adOpen is false, jo is never
                // set, so every later ADReady call returns false.
                TJCfg.WaitForData(() => {
                    if (TJCfg.adOpen)
                    {
                        Init();
                    }
                });
            }
            else
            {
                Init();
            }
        }

        void Start()
        {
            DoInit();
        }

        AndroidJavaObject jo;

        /// <summary>
        /// Which interstitial format the last ADReady call chose: 1 is the plain insert, 2 the
        /// express insert and 3 the custom insert. It stays 0 until ADReady first succeeds for
        /// normal or reward3.
        /// </summary>
        int insertType;

        /// <summary>
        /// Messages look like 'Format|event'. For example, 'Video|onReward' runs EventType.发放奖励 on
        /// videoCallback. Formats or events not listed here are ignored.
        /// </summary>
        public void GDTUnionSDK_OnCallback(string str)
        {
            Debug.Log("GDTUnionSDK_OnCallback = " + str);
            var strs = str.Split('|');
            switch (strs[0])
            {
                case "Insert":
                    switch (strs[1])
                    {
                        case "onNoAD":
                            insertCallback.Run(EventType.没有广告);
                            break;
                        case "onADReceive":
                            insertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "Video":
                    switch (strs[1])
                    {
                        case "onADClose":
                            videoCallback.Run(EventType.关闭);
                            break;
                        case "onADExpose":
                            videoCallback.Run(EventType.曝光);
                            break;
                        case "onReward":
                            videoCallback.Run(EventType.发放奖励);
                            break;
                        case "onVideoComplete":
                            videoCallback.Run(EventType.结束);
                            break;
                    }
                    break;
                case "Splash":
                    switch (strs[1])
                    {
                        case "onADDismissed":
                            if (splashCallback != null) splashCallback.Run(EventType.关闭);
                            break;
                        case "onADExposure":
                        // Both exposure messages share this case. Right after EventType.曝光 runs,
                        // that entry is replaced with null through Set; the reward2 handler from
                        // ShowAD is attached to that same entry.
                        case "onADPresent":
                            if (splashCallback != null)
                            {
                                splashCallback.Run(EventType.曝光);
                                splashCallback.Set(EventType.曝光, null);
                            }
                            break;
                        case "onNoAD":
                            if (splashCallback != null) splashCallback.Run(EventType.没有广告);
                            break;
                    }
                    break;
                case "CustomInsert":
                    switch (strs[1])
                    {
                        case "dismiss":
                            customInsertCallback.Run(EventType.关闭);
                            break;
                        case "onExposured":
                            customInsertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
                case "ExpressInsert":
                    switch (strs[1])
                    {
                        case "onADClosed":
                            expressInsertCallback.Run(EventType.关闭);
                            break;
                        case "onADExposure":
                            expressInsertCallback.Run(EventType.曝光);
                            break;
                    }
                    break;
            }
        }

        CallbackInfo bannerCallback;
        CallbackInfo insertCallback;
        CallbackInfo videoCallback;
        CallbackInfo splashCallback;
        CallbackInfo customInsertCallback;
        CallbackInfo expressInsertCallback;

        /// <summary>
        /// jo is null when Init never ran, so nothing is reported ready. Banner and reward2 (a
        /// splash) are always ready, and reward1 asks the Java side about video.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            if (jo == null) return false;
            switch (type)
            {
                case TJAds.Type.banner:
                    return true;
                case TJAds.Type.normal:
                    // Tries the custom insert first, then the express insert only when
                    // param.template is set, then the plain insert. For example, custom not ready,
                    // template true and express ready gives insertType 2.
                    if (CustomInsertReady())
                    {
                        insertType = 3;
                        return true;
                    }
                    if (param.template && ExpressInsertReady())
                    {
                        insertType = 2;
                        return true;
                    }
                    if (InsertReady())
                    {
                        insertType = 1;
                        return true;
                    }
                    return false;
                case TJAds.Type.reward1:
                    return VideoReady();
                case TJAds.Type.reward2:
                    return true;
                case TJAds.Type.reward3:
                    // Uses the same probe order as normal, because reward3 is shown through the
                    // same three insert formats.
                    if (CustomInsertReady())
                    {
                        insertType = 3;
                        return true;
                    }
                    if (param.template && ExpressInsertReady())
                    {
                        insertType = 2;
                        return true;
                    }
                    if (InsertReady())
                    {
                        insertType = 1;
                        return true;
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Handlers are added to the object from param.cbi.Clone(), not to param.cbi. The normal
        /// and reward3 cases depend on insertType from a preceding ADReady call for that type; an
        /// insertType still at 0 matches no case, and nothing is shown.
        /// </summary>
        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            var cbi = param.cbi.Clone();
            switch (type)
            {
                case TJAds.Type.banner:
                    ShowBanner(cbi, (int)param.place);
                    break;
                case TJAds.Type.normal:
                    switch (insertType)
                    {
                        case 1:
                            ShowInsert(cbi);
                            break;
                        case 2:
                            ShowExpressInsert(cbi);
                            break;
                        case 3:
                            ShowCustomInsert(cbi);
                            break;
                    }
                    break;
                case TJAds.Type.reward1:
                    ShowVideo(cbi);
                    break;
                case TJAds.Type.reward2:
                    // reward2 plays a splash and pays out on its exposure: the 曝光 handler runs
                    // EventType.发放奖励 on the same object.
                    cbi.Add(EventType.曝光, () => { cbi.Run(EventType.发放奖励); });
                    ShowSplash(cbi);
                    break;
                case TJAds.Type.reward3:
                    // reward3 pays out when the interstitial closes, whichever of the three
                    // formats insertType selected.
                    cbi.Add(EventType.关闭, () => { cbi.Run(EventType.发放奖励); });
                    switch (insertType)
                    {
                        case 1:
                            ShowInsert(cbi);
                            break;
                        case 2:
                            ShowExpressInsert(cbi);
                            break;
                        case 3:
                            ShowCustomInsert(cbi);
                            break;
                    }
                    break;
            }
        }

        public override void RemoveAD(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {
                case TJAds.Type.banner:
                    RemoveBanner();
                    break;
            }
        }

        void RemoveBanner()
        {
            jo.Call("RemoveBanner");
        }

        /// <summary>
        /// EventType.曝光 runs right after the Java call, without waiting for a message. gravity is
        /// the integer value of param.place.
        /// </summary>
        void ShowBanner(CallbackInfo cbi, int gravity)
        {
            jo.Call("ShowBanner", gravity);
            if (cbi != null) cbi.Run(EventType.曝光);
        }

        /// <summary>
        /// The field is set before the Java call so the reply message finds this request's object.
        /// A later show of the same format overwrites it.
        /// </summary>
        void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("ShowInsert");
        }

        bool InsertReady()
        {
            return jo.Call<bool>("InsertReady");
        }

        void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("ShowVideo");
        }

        bool VideoReady()
        {
            return jo.Call<bool>("VideoReady");
        }

        void ShowSplash(CallbackInfo cbi)
        {
            splashCallback = cbi;
            jo.Call("ShowSplash");
        }

        void ShowCustomInsert(CallbackInfo cbi)
        {
            customInsertCallback = cbi;
            jo.Call("ShowCustomInsert");
        }

        bool CustomInsertReady()
        {
            return jo.Call<bool>("CustomInsertReady");
        }

        void ShowExpressInsert(CallbackInfo cbi)
        {
            expressInsertCallback = cbi;
            jo.Call("ShowExpressInsert");
        }

        bool ExpressInsertReady()
        {
            return jo.Call<bool>("ExpressInsertReady");
        }
    }
}

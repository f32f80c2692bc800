/*
 * Sends analytics reports as fire-and-forget HTTP POSTs that run as coroutines on a single hidden
 * host object. Each public report method builds a JSON body and passes it to Request, which posts
 * to the base URL plus an endpoint name and only logs a failure. Every body carries the key set
 * through SetReyunKey as "appid" and the device identifier under "context". Event also sends a
 * plain "gameKey|evt" string to a second endpoint when TJMain.Instance.EventOpenState is on. Set
 * both keys before the first report, because each body reads them when it is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.EvviTec.TJMiniAd
{
    public class TJAnalysis : MonoBehaviour
    {
        /// <summary>
        /// Backing field for Instance; Unity's null check also treats a destroyed host as null, so
        /// the getter then builds a new one.
        /// </summary>
        private static TJAnalysis instance;
        /// <summary>
        /// Creates the host GameObject on first access, so callers never have to place it in a
        /// scene themselves.
        /// </summary>
        private static TJAnalysis Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(TJAnalysis).Name);
                    instance = obj.AddComponent<TJAnalysis>();
                    // Keeps the host, and any upload coroutines running on it, alive when scenes
                    // change.
                    DontDestroyOnLoad(obj);
                }
                return instance;
            }
        }

        /// <summary>
        /// Sent as "appid" in every report body; reports sent before SetReyunKey carry this initial
        /// value.
        /// </summary>
        private static string reyunKey = "YOUR_REYUN_APP_KEY";

        private const string Url = "http://log.reyun.com/receive/rest/";

        // 事件上传地址
        private const string TJEvenUrl = "http://console.example:8089/api/promo/event";
        
        // 游戏浇注事件前缀
        private static string gameKey;
        
        public static void SetReyunKey(string key)
        {
            reyunKey = key;
        }

        /// <summary>
        /// Prefixes every event name; if it is never set, the null key joins as empty, so event
        /// "win" becomes "|win".
        /// </summary>
        public static void SetGameKey(string key)
        {
            gameKey = key;
        }
        
        /// <summary>
        /// Returns the same identifier that each report puts in context.deviceid, so "who" and
        /// "deviceid" match.
        /// </summary>
        private static string Who
        {
            get
            {
                return SystemInfo.deviceUniqueIdentifier;
            }
        }

        /// <summary>
        /// POSTs the UTF-8 bytes of data to Url + api, for example Url + "event". It waits for the
        /// response and only logs an error, with no retry and no result returned to the caller.
        /// </summary>
        private static IEnumerator Request(string api, string data)
        {
            WWW www = new WWW(Url + api, System.Text.Encoding.UTF8.GetBytes(data));
            yield return www;
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
            }
        }
        
        // 调用我们的上传接口
        private static IEnumerator TJRequest(string data)
        {
            WWW www = new WWW(TJEvenUrl, System.Text.Encoding.UTF8.GetBytes(data));
            yield return www;
            if (!String.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
            }
        }

        /// <summary>
        /// Reports the install at most once per saved preferences, and leaves out "who".
        /// </summary>
        public static void Install()
        {
            if (!Instance)
            {
                return;
            }

            if (PlayerPrefs.GetInt("Install", 0) == 0)
            {
                // The flag is saved before the request starts, so a failed upload is not sent
                // again on a later launch.
                PlayerPrefs.SetInt("Install", 1);

                Dictionary<string, object> data = new Dictionary<string, object>();
                Dictionary<string, object> context = new Dictionary<string, object>();
                data["appid"] = reyunKey;
                data["context"] = context;
                context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

                Instance.StartCoroutine(Request("install", TJJson.Serialize(data)));
            }
        }

        /// <summary>
        /// Sent on every call, with no once-only check and no "who" field.
        /// </summary>
        public static void Startup()
        {
            if (!Instance)
            {
                return;
            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> context = new Dictionary<string, object>();
            data["appid"] = reyunKey;
            data["context"] = context;
            
            context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

            Instance.StartCoroutine(Request("startup", TJJson.Serialize(data)));
        }

        /// <summary>
        /// Same body as Loggedin and Heartbeat; only the endpoint name differs.
        /// </summary>
        public static void Register()
        {
            if (!Instance)
            {
                return;
            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> context = new Dictionary<string, object>();
            data["appid"] = reyunKey;
            data["who"] = Who;
            data["context"] = context;
            context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

            Instance.StartCoroutine(Request("register", TJJson.Serialize(data)));
        }

        public static void Loggedin()
        {
            if (!Instance)
            {
                return;
            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> context = new Dictionary<string, object>();
            data["appid"] = reyunKey;
            data["who"] = Who;
            data["context"] = context;
            context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

            Instance.StartCoroutine(Request("loggedin", TJJson.Serialize(data)));
        }
        
        /// <summary>
        /// 事件
        /// </summary>
        public static void Event(string evt)
        {
            if (!Instance)
            {
                return;
            }
            
            Debug.Log("TJAnalysis:"+evt);
            
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> context = new Dictionary<string, object>();
            data["appid"] = reyunKey;
            data["who"] = Who;
            // The event name is joined to the game key; gameKey "g1" and evt "win" give "g1|win".
            data["what"] = gameKey+"|"+evt;
            data["context"] = context;
            context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

            Instance.StartCoroutine(Request("event", TJJson.Serialize(data)));
            
            // 同时调用我们的事件上传
            if (TJMain.Instance.EventOpenState)
            {
                // Sends the same "gameKey|evt" string as the body's "what" field.
                Instance.StartCoroutine(TJRequest(gameKey+"|"+evt));
            }
        }

        /// <summary>
        /// Sends one report per call; how often it repeats is up to the caller.
        /// </summary>
        public static void Heartbeat()
        {
            if (!Instance)
            {
                return;
            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> context = new Dictionary<string, object>();
            data["appid"] = reyunKey;
            data["who"] = Who;
            data["context"] = context;
            context["deviceid"] = SystemInfo.deviceUniqueIdentifier;

            Instance.StartCoroutine(Request("heartbeat", TJJson.Serialize(data)));
        }
    }
}

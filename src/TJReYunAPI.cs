/*
 * Sends analytics events as JSON POST bodies to one REST base address, with the event kind
 * appended as the path. Each public method builds a dictionary holding appid and a nested context
 * dictionary with device and channel ids, adds its own fields, and passes it to Send. Send
 * serializes the dictionary with Newtonsoft and starts Request as a coroutine on a hidden
 * component that is created on first use and kept across scene loads. Request posts the body and
 * logs either the response text or the error. Calls are fire-and-forget, and nothing is returned
 * to the caller.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 锐雨统计接口
/// </summary>
public class TJReYunAPI : MonoBehaviour
{
    /// <summary>
    /// Base address; Request appends the api name directly with no separator, so Install posts to
    /// this address followed by "install".
    /// </summary>
    const string Url = "http://log.reyun.com/receive/rest/";

    /// <summary>
    /// Cached host for coroutines; read only through the instance property, which recreates it if
    /// it is missing or destroyed.
    /// </summary>
    private static TJReYunAPI _instance;
    /// <summary>
    /// Logs the request, posts it, then logs the outcome; it runs over several frames on the host
    /// component.
    /// </summary>
    private static System.Collections.IEnumerator Request(string api, string data)
    {
        Debug.Log(api + " = " + data);
        // Supplying a byte body makes WWW send a POST; the JSON is encoded as UTF-8.
        WWW www = new WWW(Url + api, System.Text.Encoding.UTF8.GetBytes(data));
        // Suspends the coroutine until the request finishes or fails; later lines run on a later
        // frame.
        yield return www;

        // Success is judged only by an empty error string; the response body is logged and never
        // parsed or returned.
        if (string.IsNullOrEmpty(www.error))
            Debug.Log(www.text);
        else Debug.Log(www.error);
        // Releases the request once its result has been logged.
        www.Dispose();
    }

    /// <summary>
    /// Newtonsoft turns nested dictionaries into nested JSON objects, so Install("a","d","c") sends
    /// {"appid":"a","context":{"deviceid":"d","channelid":"c"}}; null strings become JSON null.
    /// </summary>
    private static void Send(string api, object data)
    {
        // Reading instance may create the host GameObject, so this must run on Unity's main thread
        // like any GameObject or coroutine call.
        instance.StartCoroutine(Request(api, JsonConvert.SerializeObject(data)));
    }

    /// <summary>
    /// 锐雨游戏统计实例
    /// </summary>
    static TJReYunAPI instance
    {
        get
        {
            // Unity's overloaded bool check treats both null and a destroyed component as missing.
            if (!_instance)
            {
                // The only place _instance is set; the new GameObject exists just to run the
                // coroutines.
                _instance = new GameObject("TJReYunAPI").AddComponent<TJReYunAPI>();
                // Keeps the host's GameObject across scene loads, so coroutines still in flight
                // are not cut off by a scene change.
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    /// <summary>
    /// 安装
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    public static void Install(string appid, string deviceid, string channelid)
    {
        // Top-level body; context is nested under the "context" key.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        // Every event puts deviceid and channelid in context, never at the top level.
        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        // The first argument is both the event kind and the URL path.
        Send("install", data);
    }

    /// <summary>
    /// 炸屏/启动
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    public static void Startup(string appid, string deviceid, string channelid)
    {
        // Same body as Install; only the endpoint differs.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        Send("startup", data);
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    public static void Register(string appid, string deviceid, string channelid, string who)
    {
        // Same base body, with the role name added at the top level beside appid.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        Send("register", data);
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    public static void Loggedin(string appid, string deviceid, string channelid, string who)
    {
        // Same shape as Register, sent to the loggedin endpoint.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        Send("loggedin", data);
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    /// <param name="currencyAmount">现金金额(必填)</param>
    /// <param name="currencytype">币种类型 请遵守币种缩写 (必填)</param>
    /// <param name="iapamount">充值金额 iap 的价格</param>
    /// <param name="iapname">充值物名称 iap 的名称</param>
    /// <param name="paymenttype">支付类型(必填)</param>
    /// <param name="transactionid">订单号 (必填)</param>
    /// <param name="virtualcoinamount">元宝个数 </param>
    public static void Payment(string appid, string deviceid, string channelid,
        string who, string currencyAmount, string currencytype, string iapamount,
        string iapname, string paymenttype, string transactionid, string virtualcoinamount)
    {
        // who goes at the top level, while every payment field goes into context.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        // context is already stored in data, so keys added here still appear in the sent JSON; all
        // values are strings, so amounts go out as JSON strings such as "6" rather than 6.
        context["currencyAmount"] = currencyAmount;
        context["currencytype"] = currencytype;
        context["iapamount"] = iapamount;
        context["iapname"] = iapname;
        context["paymenttype"] = paymenttype;
        context["transactionid"] = transactionid;
        context["virtualcoinamount"] = virtualcoinamount;

        Send("payment", data);
    }

    /// <summary>
    /// 虚拟币购买道具
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    /// <param name="itemamount">购买数量 (必填)</param>
    /// <param name="itemname">道具名称 (必填)</param>
    /// <param name="itemtotalprice">购买总值 (必填)</param>
    public static void Economy(string appid, string deviceid, string channelid,
        string who, string itemamount, string itemname, string itemtotalprice)
    {
        // Same layout as Payment: who at the top level, item fields inside context.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        // Item count and total price are sent as strings, as given.
        context["itemamount"] = itemamount;
        context["itemname"] = itemname;
        context["itemtotalprice"] = itemtotalprice;

        Send("economy", data);
    }

    /// <summary>
    /// 任务
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    /// <param name="questid">任务ID 任务ID，统一格式 任务 1-1-1-1 → 玩家恶少.少年猴.潇洒德亚人.神赵云</param>
    /// <param name="queststatus">任务状态 任务状态，开始 任务状态，结束</param>
    /// <param name="questtype">任务类型 任务类型 m主线 d支线 r日常 g公会</param>
    public static void Quest(string appid, string deviceid, string channelid,
        string who, string questid, string queststatus, string questtype)
    {
        // Quest fields go into context next to the ids.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        // Values are passed through unchanged; no format or allowed status or type is checked
        // here.
        context["questid"] = questid;
        context["queststatus"] = queststatus;
        context["questtype"] = questtype;

        Send("quest", data);
    }

    /// <summary>
    /// 事件
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    /// <param name="what">事件名称</param>
    public static void Event(string appid, string deviceid, string channelid,
        string who, string what)
    {
        // The only event that adds a field named what; it sits at the top level beside who, and
        // context holds only the ids.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;
        data["what"] = what;

        Send("event", data);
    }

    /// <summary>
    /// 日常心跳
    /// </summary>
    /// <param name="appid">应用ID</param>
    /// <param name="deviceid">设备ID</param>
    /// <param name="channelid">渠道ID</param>
    /// <param name="who">角色名称(必填)</param>
    public static void Heartbeat(string appid, string deviceid, string channelid, string who)
    {
        // Same body as Register and Loggedin, sent to the heartbeat endpoint.
        Dictionary<string, object> data = new Dictionary<string, object>();
        Dictionary<string, object> context = new Dictionary<string, object>();

        context["deviceid"] = deviceid;
        context["channelid"] = channelid;

        data["appid"] = appid;
        data["context"] = context;

        data["who"] = who;

        Send("heartbeat", data);
    }

}

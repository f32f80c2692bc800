using UnityEngine;

namespace BelviNia.Bugly
{
    /// <summary>
    /// Bugly 崩溃上报：和 VELMENEX.SDK.Bugly 一样先配置渠道、版本、设备，再用 appId 启动
    /// </summary>
    public class Bugly
    {
        public void Init(string appId)
        {
            BuglyAgent.ConfigDefault("App Store", Application.version, SystemInfo.deviceUniqueIdentifier, 0);
            BuglyAgent.InitWithAppId(appId);
        }
    }
}

/*
 * Starts the Bugly crash reporting agent once, from Start or earlier init: ConfigDefault with the
 * channel, app version and device id, then InitWithAppId(appId).
 */
using UnityEngine;
using VELMENEX.DevKit;
using Game = VELMENEX.DevKit.Game;

namespace VELMENEX.SDK.Bugly
{
    public class Manager : KitBehaviour
    {
        public string appId;

        public override void OnInit()
        {
            BuglyAgent.ConfigDefault(TJApp.channel, Application.version, SystemInfo.deviceUniqueIdentifier, 0);
            BuglyAgent.InitWithAppId(appId);
        }

        void Start()
        {
            DoInit();
        }
    }
}

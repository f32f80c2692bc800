/*
 * Reports four lifecycle events through TJReYunAPI in a fixed order when initialised: install,
 * startup, register, then loggedin. After that it forwards each game event by its id alone. Every
 * call carries the configured appid, the device's unique identifier and TJApp.channel. Register,
 * loggedin and Event also pass the device identifier a second time as their fourth argument.
 */
using static TJApp;
using UnityEngine;

namespace VELMENEX.SDK.ReYunAPI {
    public class Manager : TJGsa.Api {
        const string Url = "http://log.reyun.com/receive/rest/";

        public string appid;
        public override void OnInit() {
            base.OnInit();
            TJReYunAPI.Install(appid, SystemInfo.deviceUniqueIdentifier, TJApp.channel);
            TJReYunAPI.Startup(appid, SystemInfo.deviceUniqueIdentifier, TJApp.channel);
            TJReYunAPI.Register(appid, SystemInfo.deviceUniqueIdentifier, TJApp.channel, SystemInfo.deviceUniqueIdentifier);
            TJReYunAPI.Loggedin(appid, SystemInfo.deviceUniqueIdentifier, TJApp.channel, SystemInfo.deviceUniqueIdentifier);
        }

        private void Start() {
            DoInit();
        }

        public override void Event(TJGsa.Param param) {
            TJReYunAPI.Event(appid, SystemInfo.deviceUniqueIdentifier, TJApp.channel, SystemInfo.deviceUniqueIdentifier, param.id);
        }
    }
}

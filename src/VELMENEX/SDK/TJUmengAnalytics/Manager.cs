/*
 * Sends game analytics through the Umeng library. It starts analytics on init, forwards named
 * events, and marks level start, finish and failure by the level id.
 */
using Umeng;
using UnityEngine;

namespace VELMENEX.SDK.TJUmengAnalytics {
    public class Manager : TJGsa.Api {
        public override void OnInit() {
            Umeng.Analytics.Start();
        }

        private void Start() {
            this.DoInit();
        }

        public override void Event(TJGsa.Param param) {
            // An empty dictionary sends the id alone through the single-argument overload; any
            // entries are sent along as event attributes.
            if (param.dic.Count > 0) {
                Umeng.Analytics.Event(param.id, param.dic);
            } else {
                Umeng.Analytics.Event(param.id);
            }
        }

        public override void LevelStart(TJGsa.Param param) {
            GA.StartLevel(param.id);
        }

        public override void LevelFinish(TJGsa.Param param) {
            GA.FinishLevel(param.id);
        }

        public override void LevelFail(TJGsa.Param param) {
            GA.FailLevel(param.id);
        }
    }
}

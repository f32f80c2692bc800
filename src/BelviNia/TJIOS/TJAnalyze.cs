/*
 * Starts the Umeng, TalkingData and Bugly services from the SDK configuration and sends analytics
 * events to whichever ones are enabled. Init reads three keys, and an empty key turns that
 * service's flag off. The event and session methods check these flags before calling a service.
 * Start runs Init with TJSDKBase's config, and pause and resume end and restart the TalkingData
 * session.
 */
using System.Collections.Generic;
using UnityEngine;
using BelviNia.Analyze.Umeng;
namespace BelviNia.TJIOS
{
    public class TJAnalyze : MonoSingleton<TJAnalyze>
    {

        protected string umengAppKey = "";
        protected string talkingDataAppKey = "";
        protected string channelId = "";
        protected string buglyAppID = "";
        /// <summary>
        /// Flags start true; only Init clears them.
        /// </summary>
        protected bool umengFlag = true;
        protected bool talkingdataFlag = true;
        protected bool buglyFlag = true;

        void Start()
        {

            Init(TJSDKBase.Instance.SDKConfig);

        }
        public void Init(LitJson.JsonData config)
        {
            
            // The channel is fixed for every service, whatever the config says.
            this.channelId = "App Store";
            // All keys are read from config["TJAnalyze"]["TJAnalyze"]; an empty string disables
            // that service in the branches below.
            this.umengAppKey = (string)config["TJAnalyze"]["TJAnalyze"]["UmengKey"];
            this.talkingDataAppKey = (string)config["TJAnalyze"]["TJAnalyze"]["TalkingDataKey"];
            this.buglyAppID = (string)config["TJAnalyze"]["TJAnalyze"]["BuglyAppID"];
            if (umengAppKey.Length > 0)
            {
                Analytics.StartWithAppKeyAndChannelId(umengAppKey, channelId);
                Analytics.SetLogEnabled(true);
            }
            else
            {
                this.umengFlag = false;
            }
            if (talkingDataAppKey.Length > 0)
            {
                TalkingDataGA.OnStart(talkingDataAppKey, channelId);
            }
            else
            {
                this.talkingdataFlag = false;
            }
            if (buglyAppID.Length > 0)
            {
                new BelviNia.Bugly.Bugly().Init(buglyAppID);
            }
            else
            {
                this.buglyFlag = false;
            }

        }


        #region AnalyzeEvents
        public void Events(string event_name, Dictionary<string, string> dict = null)
        {

            // Umeng gets the dictionary only when it is non-null and otherwise uses the name-only
            // call.
            if (umengFlag)
            {
                if (dict != null)
                {
                    Analytics.Event(event_name, dict);
                }
                else
                {
                    Analytics.Event(event_name);
                }
            }
            if (talkingdataFlag)
            {
                // TalkingData is given dict even when it is null.
                TalkingDataGA.OnEvent(event_name, dict);
            }
        }

        /// <summary>
        /// EventsBegin and EventsEnd should be paired on the same name, because they open and close
        /// a Umeng page and a TalkingData mission.
        /// </summary>
        public void EventsBegin(string event_name)
        {
            if (umengFlag)
            {
                Analytics.PageBegin(event_name);
            }
            if (talkingdataFlag)
            {
                //Mission类的接口　
                TDGAMission.OnBegin(event_name);
            }
        }
        public void EventsEnd(string event_name)
        {
            if (umengFlag)
            {
                Analytics.PageEnd(event_name);

            }
            if (talkingdataFlag)
            {

                // Mission类的接口：
                TDGAMission.OnCompleted(event_name);
            }
        }
        #endregion




        public void OnStart()
        {
            if (talkingdataFlag)
            {
                TalkingDataGA.OnStart(this.talkingDataAppKey, this.channelId);
            }
        }

        public void OnEnd()
        {
            if (talkingdataFlag)
            {
                TalkingDataGA.OnEnd();
            }
        }
        //判断是挂起状态事件
        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                OnEnd();
            }
            else
            {
                OnStart();
            }
        }


    }
}

/*
 * Forwards TJGsa analytics events to a static Android Java class, passing each event's key-value
 * pairs as one JSON string. OnInit loads the class only on Android. Elsewhere jc stays null and
 * every tracking call returns without doing anything.
 */
#pragma warning disable
using VELMENEX.DevKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.SDK.TJMta;
using Newtonsoft.Json;

namespace VELMENEX.SDK.TJMta
{
	#region 生成代码，请勿修改
	#endregion

	public class Manager: TJGsa.Api
	{
#pragma warning restore
        AndroidJavaClass jc;

	    void TrackCustomKVEvent(string id,Dictionary<string, string> dic)
        {
            if(jc == null) return;
            // Newtonsoft serializes the dictionary to a JSON object, so a dic holding level = 3 is
            // sent as {"level":"3"} together with id.
            jc.CallStatic("TrackCustomKVEvent", id,JsonConvert.SerializeObject(dic));
        }
        void TrackCustomBeginKVEvent(string id, Dictionary<string, string> dic)
        {
            if(jc == null) return;
            jc.CallStatic("TrackCustomBeginKVEvent", id, JsonConvert.SerializeObject(dic));
        }
        void TrackCustomEndKVEvent(string id, Dictionary<string, string> dic)
        {
            if(jc == null) return;
            jc.CallStatic("TrackCustomEndKVEvent", id, JsonConvert.SerializeObject(dic));
        }
        void TrackBeginPage(string pageName)
        {
            if(jc == null) return;
            jc.CallStatic("TrackBeginPage",pageName);
        }
        void TrackEndPage(string pageName)
        {
            if(jc == null) return;
            jc.CallStatic("TrackEndPage", pageName);
        }

		#region 生成代码，请勿修改
		#endregion

		#region 通用功能
        /// <summary>
        /// Event, EventBegin and EventEnd map one to one onto the plain, begin and end key-value
        /// calls, passing param.id and param.dic through unchanged.
        /// </summary>
        public override void Event(TJGsa.Param param)
        {
            TrackCustomKVEvent(param.id, param.dic);
        }

        public override void EventBegin(TJGsa.Param param)
        {
            TrackCustomBeginKVEvent(param.id, param.dic);
        }

        public override void EventEnd(TJGsa.Param param)
        {
            TrackCustomEndKVEvent(param.id, param.dic);
        }

		public override void OnInit()
		{
			var platform = Application.platform;
			{
				if (platform == RuntimePlatform.Android)
				{			
					jc = new AndroidJavaClass("tj.sdk.mta.Api");
				}
			}
		}
		#endregion

		#region 私有方法
		void Start()
		{
			DoInit();
		}

		#endregion
    }
}

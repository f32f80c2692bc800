// Stand-in for Umeng's Unity analytics plugin (Umeng.Analytics, Umeng.GA), whose C# part NuGet does
// not serve. The service is not rebuilt: each call is written to the log with what it was given, so
// the host and tests see what reached it. The older kit names the
// same plugin BelviNia.Analyze.Umeng: the two classes there are these under that name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        protected static void Report(string line)
        {
            Debug.Log("Umeng " + line);
        }

        public static void Start()
        {
            Report("Start");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Report("Start " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Report("SetLogEnabled " + value);
        }

        public static void Event(string eventId)
        {
            Report("Event " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Report("Event " + eventId + " {" + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value)) + "}");
        }

        public static void PageBegin(string pageName)
        {
            Report("PageBegin " + pageName);
        }

        public static void PageEnd(string pageName)
        {
            Report("PageEnd " + pageName);
        }

        public static void onPause()
        {
            Report("onPause");
        }

        public static void onResume()
        {
            Report("onResume");
        }

        public static void onKillProcess()
        {
            Report("onKillProcess");
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            Paypal
        }

        public static void StartLevel(string level)
        {
            Report("StartLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Report("FinishLevel " + level);
        }

        public static void FailLevel(string level)
        {
            Report("FailLevel " + level);
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Report("Pay " + cash + " " + source + " " + coin);
        }
    }
}

namespace BelviNia.Analyze.Umeng
{
    public class Analytics : global::Umeng.Analytics
    {
    }

    public class GA : global::Umeng.GA
    {
    }
}

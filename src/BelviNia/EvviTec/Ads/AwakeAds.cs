/*
 * Starts a Java-side wake prompt with a time value and shows the awake ad through
 * TJSDKBase.Instance when the Java side reports 'on'. Init parses the time and creates and starts
 * the Java object only on its first call. SetTime and Stop do nothing until that has happened.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
using BelviNia.EvviTec.Tools;

namespace BelviNia.EvviTec.Ads
{
    public class AwakeAds : TJLogger{
        AndroidJavaObject jo;
        const int defaultTime = 20;
        public void Init(string timeStr)
        {
            int time = defaultTime;
            // int.Parse throws on null, empty, non-numeric or out-of-range text. The catch logs
            // the error and keeps defaultTime, so "abc" gives 20.
            try
            {
                time = int.Parse(timeStr);
            }
            catch (Exception e)
            {
                TJLogError("设置唤醒时间有误：" + e.Message);
            }
            TJLog("唤醒提示初始化，时间：" + time);
            // A second Init only logs the new time and does not pass it to Java; SetTime is the
            // way to change it afterwards.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.tjutil.Awake");
                jo.Call("setCallBack", "TJSDK", "OnAwakeResult");
                jo.Call("startAwake", time);
            }
        }

        public void SetTime(int time)
        {
            if (jo != null)
            {
                TJLog("设置唤醒时间：" + time);
                jo.Call("setTime",time);
            }
        }

        public void Stop()
        {
            if (jo != null)
            {
                TJLog("停止唤醒提示");
                jo.Call("stopAwake");
            }
        }

        public void OnAwakeResult(string result)
        {
            TJLog("唤醒提示回调：" + result);
            // Expects "on|seconds" or "off|seconds". args[1] is read for every state, so a message
            // without '|' throws after the switch.
            var args = result.Split('|');
            switch (args[0])
            {
                // Only the 'on' state shows anything; the other states only log.
                case "on":
                    Debug.Log("可以打开唤醒广告");
                    TJSDKBase.Instance.ShowAwake();
                    break;
                case "off":
                    Debug.Log("时间不足，不用打开唤醒广告");
                    break;
                default:
                    Debug.Log("未知状态");
                    break;
            }
            TJLog("已在后台运行："+args[1]+" 秒");
        }
    }
}

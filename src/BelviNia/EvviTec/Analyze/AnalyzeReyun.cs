/*
 * Wraps the com.reyun.Main Java object. Init creates it and must run first, because every other
 * method goes through jo and throws while it is null. Each method logs its own name and then
 * forwards to a Java method. Event also copies a C# string dictionary into a java.util.HashMap
 * before sending it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
    public class AnalyzeReyun : AnalyzeBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.reyun.Main");
            // Both keys are required. TJAnalyze passes its key[3] as the first key and its key[0]
            // as the second.
            jo.Call("init", key[0],key[1]);
            TJLog("热云统计初始化完成");
        }

        public void Register()
        {
            TJLog("Register");
            jo.Call("register");
        }

        public void Login()
        {
            TJLog("Login");
            jo.Call("login");
        }

        public void Event(string eventName, Dictionary<string, string> dict = null)
        {
            TJLog("Event: "+eventName);
            if (null == dict)
            {
                jo.Call("event", eventName, null);
            }
            else
            {
                // content starts as null, and C# concatenation treats null as empty. The pair
                // level=3 therefore yields "level: 3\n". The text is only written to the log.
                string content = null;
                foreach (string key in dict.Keys)
                    content += key + ": " + dict[key] + "\n";
                TJLog("Event Dic\n" + content);
                // The using blocks dispose the HashMap and every Java string. The map is valid
                // only until the event call below returns.
                using(AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap"))
                {
                    // HashMap.put is looked up once by its JNI signature, taking two Objects and
                    // returning an Object. The loop then reuses this method id for every pair.
                    IntPtr methodId = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(),
                                    "put",
                                    "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                    // This array is reused for every pair: slot 0 holds the Java key string and
                    // slot 1 the Java value string.
                    object[] args = new object[2];
                    foreach (KeyValuePair<string, string> kvp in dict)
                    {
                        using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                        {
                            using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                            {
                                args[0] = k;
                                args[1] = v;
                                // The value returned by put is discarded. The source is a
                                // Dictionary, so its keys are unique.
                                AndroidJNI.CallObjectMethod(hashMap.GetRawObject(),
                                                methodId, AndroidJNIHelper.CreateJNIArgArray(args));
                            }
                        }
                    }
                    
                    // This call stays inside the using block so the map is still alive while the
                    // Java side receives it.
                    jo.Call("event", eventName, hashMap);
                }
            }
        }

        public void Pay(string price, string productDes, string productAmount)
        {
            TJLog("Pay");
            // The Java call takes its arguments in the order price, productAmount, productDes, not
            // in parameter order.
            jo.Call("pay", price, productAmount, productDes);
        }

        public void Economy(string itemName, string itemAmount, string itemTotalPrice)
        {
            TJLog("Economy");
            jo.Call("economy", itemName, itemAmount, itemTotalPrice);
        }

        public void Quest(string questId, string questStatu, string questType)
        {
            TJLog("Quest");
            jo.Call("Quest", questId, questStatu, questType);
        }

        public string GetDeviceId()
        {
            TJLog("GetDeviceId");
            // Returns the string that the Java getDeviceId call returns.
            return jo.Call<string>("getDeviceId");
        }

        public void OnExitGame()
        {
            TJLog("OnExitGame");
            jo.Call("exit");
        }
    }

}

/*
 * Starts a Java object once, then sets up an analytics client with a key read from Java,
 * registers, logs in and records an init event. A coroutine re-sends init after 1800 seconds (30
 * minutes) and records a second event.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{

    using System.Collections;
    using BelviNia.EvviTec.Analyze;

    public class WuganAds : AdsBase
    {
        AnalyzeReyun reyun;

        public override void Init(params string[] key)
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.wugan.Main");
                jo.Call("init");
                // The coroutine only resumes after the wait, by which time reyun below has been
                // assigned in this same call.
                TJSDKBase.Instance.StartCoroutine(WaitForReinit());
                reyun = new AnalyzeReyun();

                string ReyunKey = string.Empty;

                try
                {
                    ReyunKey = jo.Call<string>("getReyunKey");
                }
                catch
                {
                    ReyunKey = "YOUR_REYUN_APP_KEY";
                }
                finally
                {
                    reyun.Init(ReyunKey, "xiaomi");
                }

                reyun.Register();
                reyun.Login();
                reyun.Event("Wugan Init");
            }
        }

        private IEnumerator WaitForReinit()
        {
            yield return new WaitForSeconds(1800);
            jo.Call("init");
            reyun.Event("Wugan Reinit");
        }

    }
}

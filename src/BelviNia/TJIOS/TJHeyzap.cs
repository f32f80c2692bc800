/*
 * Starts Heyzap ad mediation with a publisher ID from the SDK config. It turns the state strings
 * from its banner, interstitial and incentivized listeners into Run calls, keyed by ADResult, on
 * CallBackInfo objects that callers supply. Each Show method stores its CallBackInfo in a field
 * for that format, replacing the earlier one. The matching listener runs the entry for the mapped
 * ADResult when an event fires. Start calls Init with TJSDKBase's config.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using BelviNia.Analyze.Umeng;
namespace BelviNia.TJIOS
{
    public class TJHeyzap : MonoSingleton<TJHeyzap>
    {


        /// <summary>
        /// One slot per ad format. Each holds the CallBackInfo from the latest successful show call
        /// and is null until then.
        /// </summary>
        CallBackInfo intersCB;
        CallBackInfo incentCB;
        CallBackInfo bannerCB;
        void Start()
        {
            Init(TJSDKBase.Instance.SDKConfig);
        }

        public void Init(LitJson.JsonData config)
        {
            Heyzap.HeyzapAds.Start((string)config["TJHeyzap"]["TJHeyzap"]["PublisherID"], Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
            // Listeners are registered once and send each event to whatever CallBackInfo is stored
            // at the moment it fires.
            Heyzap.HZBannerAd.SetDisplayListener(ReceiveHZBannerListener);
            Heyzap.HZInterstitialAd.SetDisplayListener(ReceiveHZInterstitialAdListener);
            Heyzap.HZIncentivizedAd.SetDisplayListener(ReceiveHZIncentivizedAdListener);
        }

        /// <summary>
        /// Maps loaded to SHOW, error to NOAD and click to CLICK; any other state is ignored.
        /// </summary>
        void ReceiveHZBannerListener(string adState, string tag)
        {
            if (adState.Equals("loaded"))
            {
                Debug.Log("TJHezap Banner loaded");
                if (bannerCB != null)
                {
                    // Run does nothing if the caller stored no action under this key.
                    bannerCB.Run(ADResult.SHOW);
                }
            }
            if (adState.Equals("error"))
            {
                Debug.Log("TJHezap Banner error");
                if (bannerCB != null)
                {
                    bannerCB.Run(ADResult.NOAD);
                }
            }
            if (adState.Equals("click"))
            {
                Debug.Log("TJHezap Banner click");
                if (bannerCB != null)
                {
                    bannerCB.Run(ADResult.CLICK);
                }
            }
        }

        /// <summary>
        /// Each state is tested separately. show maps to STARTSHOW and hide to HIDE, both failed
        /// and fetch_failed map to NOAD, and the audio states map to STARTAUDIO and ENDAUDIO.
        /// </summary>
        void ReceiveHZInterstitialAdListener(string adState, string tag)
        {
            if (adState.Equals("show"))
            {
                Debug.Log("TJHezap Interstitial show");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.STARTSHOW);
                }
            }
            if (adState.Equals("hide"))
            {
                Debug.Log("TJHezap Interstitial hide");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.HIDE);
                }
            }
            if (adState.Equals("click"))
            {
                Debug.Log("TJHezap Interstitial click");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.CLICK);
                }
            }
            if (adState.Equals("failed"))
            {
                Debug.Log("TJHezap Interstitial failed");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.NOAD);
                }
            }
            // available is only logged, with no callback.
            if (adState.Equals("available"))
            {
                Debug.Log("TJHezap Interstitial available");
            }
            if (adState.Equals("fetch_failed"))
            {
                Debug.Log("TJHezap Interstitial fetch_failed");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.NOAD);
                }
            }
            if (adState.Equals("audio_starting"))
            {
                Debug.Log("TJHezap Interstitial audio_starting");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.STARTAUDIO);
                }
            }
            if (adState.Equals("audio_finished"))
            {
                Debug.Log("TJHezap Interstitial audio_finished");
                if (intersCB != null)
                {
                    intersCB.Run(ADResult.ENDAUDIO);
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as interstitials, plus the reward outcome.
        /// </summary>
        void ReceiveHZIncentivizedAdListener(string adState, string tag)
        {

            if (adState.Equals("show"))
            {
                Debug.Log("TJHezap Incentivized show");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.STARTSHOW);
                }
            }
            if (adState.Equals("hide"))
            {
                Debug.Log("TJHezap Incentivized hide");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.HIDE);
                }
            }
            if (adState.Equals("click"))
            {
                Debug.Log("TJHezap Incentivized click");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.CLICK);
                }
            }
            if (adState.Equals("failed"))
            {
                Debug.Log("TJHezap Incentivized failed");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.NOAD);
                }
            }
            if (adState.Equals("available"))
            {
                Debug.Log("TJHezap Incentivized available");
            }
            if (adState.Equals("fetch_failed"))
            {
                Debug.Log("TJHezap Incentivized fetch_failed");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.NOAD);
                }
            }
            if (adState.Equals("audio_starting"))
            {
                Debug.Log("TJHezap Incentivized audio_starting");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.STARTAUDIO);
                }
            }
            if (adState.Equals("audio_finished"))
            {
                Debug.Log("TJHezap Incentivized audio_finished");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.ENDAUDIO);
                }
            }
            // A completed incentivized view runs REWARD, and an incomplete one runs NOREWARD, so a
            // caller can grant the reward only on this key.
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("TJHezap Incentivized incentivized_result_complete");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.REWARD);
                }
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                Debug.Log("TJHezap Incentivized incentivized_result_incomplete");
                if (incentCB != null)
                {
                    incentCB.Run(ADResult.NOREWARD);
                }
            }

        }

        
        #region Heyzap
        public void ShowTest()
        {
            Heyzap.HeyzapAds.ShowMediationTestSuite();
        }
        public void ShowBanner(CallBackInfo cb = null)
        {
            // A null cb becomes an empty CallBackInfo, so listener events still have a non-null
            // target.
            if (cb == null) cb = new CallBackInfo();
            this.bannerCB = cb;
            Heyzap.HZBannerAd.ShowWithOptions(null);
        }
        public void ShowBanner(string posStr, CallBackInfo cb = null)
        {
            if (cb == null) cb = new CallBackInfo();
            this.bannerCB = cb;
            
            // A case-insensitive substring test. "Bottom" or "bottom-center" go through the plain
            // show, while anything else, such as "top", is shown at POSITION_TOP.
            if (posStr.ToLower().Contains("bottom"))
            {
                // The called overload stores the same cb in bannerCB again.
                ShowBanner(cb);
            }
            else
            {
                var showOptions = new Heyzap.HZBannerShowOptions();
                showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_TOP;
                Heyzap.HZBannerAd.ShowWithOptions(showOptions);
            }

        }
        public void HideBanner()
        {
            Heyzap.HZBannerAd.Hide();
        }
        public void DestroyBanner()
        {
            Heyzap.HZBannerAd.Destroy();
        }
        /// <summary>
        /// No callback is kept for video, and nothing happens when no video is available.
        /// </summary>
        public void ShowVideo()
        {
            if(IsVideoReady())
            Heyzap.HZVideoAd.Show();
        }
        public bool IsVideoReady()
        {
            return Heyzap.HZVideoAd.IsAvailable();
        }

        public void ShowInterstitial(CallBackInfo cb)
        {
            // When no interstitial is available, the call returns without touching intersCB, so
            // nothing is ever reported to cb.
            if(IsInterstitialReady()){
            if (cb == null) cb = new CallBackInfo();
            this.intersCB = cb;
            Heyzap.HZInterstitialAd.Show();}
        }
        public bool IsInterstitialReady()
        {
            return Heyzap.HZInterstitialAd.IsAvailable();
        }
        public void ShowIncentivized(CallBackInfo cb)
        {
            // As with interstitials, an unavailable ad leaves incentCB unchanged and cb is never
            // run.
            if (Heyzap.HZIncentivizedAd.IsAvailable())
            {
                if (cb == null) cb = new CallBackInfo();
                this.incentCB = cb;

                Heyzap.HZIncentivizedAd.Show();
            }
        }
        public bool IsIncentivizedReady()
        {
            return Heyzap.HZIncentivizedAd.IsAvailable();
        }

        #endregion

    }


}

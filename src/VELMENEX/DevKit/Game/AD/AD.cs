/*
 * Declares the ad hooks as KBI singletons on the TJDK object. There are separate abstract classes
 * for banner show and remove, interstitial show, rewarded show and their readiness checks, plus
 * AdsApi, which gathers the ready and show calls for banner, splash, insert and video in one
 * class.
 */
using VELMENEX.DevKit;

namespace VELMENEX.DevKit.Game.AD
{
    /*** 单个广告 ***/

    public abstract class AShowBanner : KBI<AShowBanner>
    {
        public abstract void ShowBanner(Param param);
    }

    public abstract class ARemoveBanner : KBI<ARemoveBanner>
    {
        public abstract void RemoveBanner(Param param);
    }

    public abstract class AShowInsert : KBI<AShowInsert>
    {
        public abstract void ShowInsert(Param param);
    }

    public abstract class AShowReward : KBI<AShowReward>
    {
        public abstract void ShowReward(Param param);
    }

    public abstract class AInsertReady : KBI<AInsertReady>
    {
        public abstract bool InsertReady(Param param);
    }

    public abstract class ARewardReady : KBI<ARewardReady>
    {
        public abstract bool RewardReady(Param param);
    }

    /*** 统一广告API ***/

    public abstract class AdsApi : KBI<AdsApi>
    {
        public abstract bool BannerReady(Param param);
        public abstract void ShowBanner(Param param);
        public abstract void RemoveBanner(Param param);

        public abstract bool SplashReady(Param param);
        public abstract void ShowSplash(Param param);

        public abstract bool InsertReady(Param param);
        public abstract void ShowInsert(Param param);

        public abstract bool VideoReady(Param param);
        public abstract void ShowVideo(Param param);
    }

    /// <summary>
    /// Every call takes this Param: an ad id, a TJAds.Place, a new CallbackInfo per Param instance,
    /// and extraAd, which starts true.
    /// </summary>
    public class Param
    {
        public string id;
        public TJAds.Place place;
        public CallbackInfo cbi = new CallbackInfo();
        public bool extraAd = true;
    }
}

/*
 * Defines the shared contract for the ad network wrappers below. It holds the string constants
 * that subclasses match in OnADCallBack, one pending Action<bool> slot for each of seven ad kinds,
 * and the Android Java handle and flags the subclasses share. Apart from SetBannerPos, every
 * virtual method here only logs an error asking for an override. The readiness checks return
 * false, except IsSplashReady, which returns hasInit. A subclass stores the caller's callback in
 * the matching slot before asking its ad source to show an ad. It then invokes and clears that
 * slot when OnADCallBack receives a final event for that kind.
 */
using System;
using UnityEngine;

namespace BelviNia.EvviTec.Ads{
    public class AdsBase : BelviNia.Tools.TJLogger{
        /// <summary>
        /// Ad kind names. OnADCallBack overrides compare the first '|'-separated field of an event
        /// string against these.
        /// </summary>
        public class AdsTypes{
            public const string splash = "Splash";
            public const string banner = "Banner";
            public const string insert = "Insert";
            public const string incentInsert = "IncentInsert";
            public const string incent = "Incent";
            public const string video = "Video";
            public const string native = "Native";
            public const string awake = "Awake";
            public const string lockAd = "Lock";
            public const string exit = "Exit";
        }

        /// <summary>
        /// Event names. OnADCallBack overrides compare the second '|'-separated field of an event
        /// string against these.
        /// </summary>
        public class AdsStates
        {
            public const string recive = "onADReceive";
            public const string noAD = "onNoAD";
            public const string open = "onADOpened";
            public const string exposure = "onADExposure";
            public const string complete = "onADComplete";
            public const string incomplete = "onADIncomplete";
            public const string clicked = "onADClicked";
            public const string closed = "onADClosed";
            public const string error = "onADError";
        }

        /// <summary>
        /// Cast to int when passed to the Java initBanner calls, so down is sent as 0 and up as 1;
        /// reordering the members changes the values sent.
        /// </summary>
        public enum BannerPos
        {
            down,
            up
        }

        /// <summary>
        /// Also sent to Java as an int: wrap is 0 and fill is 1.
        /// </summary>
        public enum BannerWidth
        {
            wrap,
            fill
        }

        /// <summary>
        /// Pending completion callbacks. A Show override stores the caller's callback here, and the
        /// event handling later calls it with true or false and sets it to null. A second Show
        /// before that event overwrites the first caller's callback.
        /// </summary>
        protected Action<bool> splashCallBack;
        protected Action<bool> bannerCallBack;
        protected Action<bool> insertCallBack;
        protected Action<bool> incentInsertCallBack;
        protected Action<bool> incentCallBack;
        protected Action<bool> videoCallBack;
        protected Action<bool> nativeCallBack;

        /// <summary>
        /// Java-side ad object created by the subclass Init. The subclasses that use it call it in
        /// Show and IsReady without a null check, so Init must run first.
        /// </summary>
        protected AndroidJavaObject jo;
        protected string[] mKey;
        /// <summary>
        /// Returned by the base IsSplashReady.
        /// </summary>
        protected bool hasInit = false;
        /// <summary>
        /// Set by Init overrides when a splash id is given. AnzhiAds reports it as rewarded
        /// readiness and BaiduDuokuAds as splash readiness.
        /// </summary>
        protected bool hasSplash = false;
        /// <summary>
        /// Read by the Init overrides when they call initBanner, so a position or width set after
        /// Init does not reach Java until Init runs again.
        /// </summary>
        protected BannerPos bannerPos = BannerPos.down;
        protected BannerWidth bannerWidth = BannerWidth.fill;

        /**初始化广告
         * key[] = {appId 必须,bannerId 可选,insertId 可选,incentId 可选,splashId 可选}
         */
        public virtual void Init(params string[] key) 
        {
            TJLogError("请重载 Init 方法");
        }

        //有些广告回调要延迟进行，Init回调以它为准
        public virtual void InitSuccess() 
        {
            TJLogError("请重载 InitSuccess 方法");
        }
        public virtual void InitFail()
        {
            TJLogError("请重载 InitFail 方法");
        }

        public virtual void ShowSplash(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowSplash 方法");
        }

        public virtual void ShowBanner(Action<bool> ac = null) 
        {
            TJLogError("请重载 ShowBanner 方法");
        }

        /// <summary>
        /// Only stores the value; it takes effect when a later Init passes it to initBanner.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos)
        {
            bannerPos = pos;
        }

        /// <summary>
        /// Same as the one-argument overload, but also stores the width.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos, BannerWidth width)
        {
            bannerPos = pos;
            bannerWidth = width;
        }

        public virtual void CloseBanner() 
        {
            TJLogError("请重载 CloseBanner 方法");
        }

        public virtual void ShowNative(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowNative 方法");
        }

        public virtual void CloseNative()
        {
            TJLogError("请重载 CloseNative 方法");
        }

        public virtual void ShowInsert(Action<bool> ac = null) 
        {
            TJLogError("请重载 ShowInsert 方法");
        }
        public virtual void ShowIncentInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentInsert 方法");
        }
        public virtual void ShowIncent(Action<bool> ac = null) 
        {
            TJLogError("请重载 ShowIncentVideo 方法");
        }
        public virtual void ShowInsertVideo(Action<bool> ac = null) 
        {
            TJLogError("请重载 ShowInsertVideo 方法");
        }
        public virtual void ShowAwake(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowAwake 方法");
        }

        public virtual void LoadInsert() 
        {
            TJLogError("请重载 LoadInsert 方法");
        }
        public virtual void LoadIncentInsert() 
        {
            TJLogError("请重载 LoadIncentInsert 方法");
        }

        public virtual void LoadIncent() 
        {
            TJLogError("请重载 LoadIncentVideo 方法");
        }

        public virtual bool IsBannerReady() 
        {
            TJLogError("请重载 IsBannerReady 方法");
            return false;
        }

        public virtual bool IsInsertReady() 
        {
            TJLogError("请重载 IsInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentInsertReady() 
        {
            TJLogError("请重载 IsIncentInsertReady 方法");
            return false;
        }
        public virtual bool IsIncentReady() 
        {
            TJLogError("请重载 IsIncentReady 方法");
            return false;
        }

        /// <summary>
        /// Unlike the other readiness checks, which return false, this one falls back to hasInit.
        /// </summary>
        public virtual bool IsSplashReady()
        {
            TJLogError("请重载 IsSplashReady 方法");
            return hasInit;
        }

        /// <summary>
        /// Receives the raw event string from the Java side. The subclasses split it on '|' with
        /// the kind first and the event second.
        /// </summary>
        public virtual void OnADCallBack(string ev)
        {
            TJLogError("请重载 OnADCallBack 方法");
        }

        public virtual void RemoveAd()
        {
            TJLogError("请重载 RemoveAd 方法");
        }
    }
}

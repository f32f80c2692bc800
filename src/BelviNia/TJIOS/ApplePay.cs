/*
 * Connects App Store purchases to native iOS functions. Each Pay or RestorePay first runs Init
 * again. Init stores the caller's callback in a static delegate and hands the native side the
 * static PayResultCallback. Results arrive there with a product ID and a success flag and are
 * passed on to the stored delegate.
 */
using System;
using System.Runtime.InteropServices;
using AOT;

namespace BelviNia.TJIOS
{
    public class ApplePay : MonoSingleton<ApplePay>
    {
        /// <summary>
        /// Static so that the static callback can reach it. Every Init replaces it, so only the
        /// latest caller's callback is notified.
        /// </summary>
        private static PayResultDelegate payResultDelegate;

        public delegate void PayResultDelegate(string goodID, bool flag);

        [DllImport("__Internal")]
        private static extern void _InitApplePay(PayResultDelegate callBack);

        [DllImport("__Internal")]
        private static extern void _ApplePay(string goodID);

        [DllImport("__Internal")]
        private static extern void _RestoreApplePay();


        public void Init(Action<string, bool> callBack)
        {
            payResultDelegate = new PayResultDelegate(callBack);
            // The native side is given a static method marked MonoPInvokeCallback, which AOT
            // platforms such as iOS require for native-to-managed callbacks.
            _InitApplePay(PayResultCallback);
        }

        /// <summary>
        /// 交个钱
        /// </summary>
        /// <param name="goodID">商品ID</param>
        /// <param name="callBack"></param>
        public void Pay(string goodID, Action<string, bool> callBack)
        {
            // The callback is stored before the purchase starts, so a result cannot arrive with no
            // handler in place.
            Init(callBack);
            _ApplePay(goodID);
        }

        /// <summary>
        /// 恢复不可重复购买的道具(如去广告)
        /// </summary>
        /// <param name="callBack"></param>
        public void RestorePay(Action<string, bool> callBack)
        {
            Init(callBack);
            _RestoreApplePay();
        }

        [MonoPInvokeCallbackAttribute(typeof(PayResultDelegate))]
        private static void PayResultCallback(string goodID, bool flag)
        {
            // Results that come in before any Init are dropped.
            if (payResultDelegate != null)
            {
                payResultDelegate(goodID, flag);
            }
        }

    }
}

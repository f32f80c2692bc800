using System;
using AOT;

namespace BelviNia.TJIOS
{
    public class ApplePay : MonoSingleton<ApplePay>
    {
        private static PayResultDelegate payResultDelegate;

        public delegate void PayResultDelegate(string goodID, bool flag);


        public void Init(Action<string, bool> callBack)
        {

        }

        /// <summary>
        /// 交个钱
        /// </summary>
        /// <param name="goodID">商品ID</param>
        /// <param name="callBack"></param>
        public void Pay(string goodID, Action<string, bool> callBack)
        {

        }

        /// <summary>
        /// 恢复不可重复购买的道具(如去广告)
        /// </summary>
        /// <param name="callBack"></param>
        public void RestorePay(Action<string, bool> callBack)
        {

        }

        /// <summary>
        /// Marked for AOT so native code can call this static method. It forwards to
        /// payResultDelegate and drops the result when none is set.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(PayResultDelegate))]
        private static void PayResultCallback(string goodID, bool flag)
        {
            if (payResultDelegate != null)
            {
                payResultDelegate(goodID, flag);
            }
        }

    }
}

/*
 * Shared base for all payment wrappers. A purchase takes two steps. First, Pay stores the amount,
 * name, description and the caller's callback. Later, the outcome arrives as a string in
 * OnPayResult, which invokes the callback once and then clears it. Subclasses set jo in Init and
 * override whichever steps need different Java calls.
 */
using System;
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class PayBase:TJLogger
    {
        protected AndroidJavaObject jo;
        /// <summary>
        /// Holds at most one pending purchase. A second Pay before a result arrives replaces the
        /// earlier callback.
        /// </summary>
        protected Action<bool> payCallBack;
        /// <summary>
        /// These three values are kept as strings. On success, the amount and name are passed to
        /// TJSDKBase.Instance.AnalyzePay.
        /// </summary>
        protected string mMoneyAmount;
        protected string mProductName;
        protected string mProduceDesc;

        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        public virtual void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // Sends all three strings unchanged. jo must already have been set by Init.
            jo.Call("pay", moneyAmount, productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// 支付结果回调
        /// </summary>
        public virtual void OnPayResult(string result)
        {
            // Only the first field is read: "0" means success, "1" failure and "-1" cancel. Any
            // other value leaves the callback pending.
            string[] values = result.Split('|');
            if ("0" == values[0])
            {
                TJLog("支付成功");
                if (null != payCallBack)
                {
                    payCallBack.Invoke(true);
                    payCallBack = null;
                }
                // This is called even when no callback was waiting.
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount, mProductName);
            }
            else if ("1" == values[0])
            {
                TJLog("支付失败");
                if (null != payCallBack)
                {
                    payCallBack.Invoke(false);
                    payCallBack = null;
                }
            }
            else if ("-1" == values[0])
            {
                TJLog("支付取消");
                if (null != payCallBack)
                {
                    payCallBack.Invoke(false);
                    payCallBack = null;
                }
            }
        }

        /// <summary>
        /// 登录游戏
        /// </summary>
        public virtual void OnLoginGame()
        {
            TJLogError("请重载 OnLoginGame 方法");
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        public virtual void OnSwitchAccount()
        {
            TJLogError("请重载 OnSwitchAccount 方法");
        }

		/// <summary>
		/// 退出游戏
		/// </summary>
        public virtual void OnExitGame()
        {
            // Default exit for platforms that have no quit call of their own.
            BelviNia.EvviTec.Tools.TJTools.Instance.QuitGame();
        }
    }
}

/*
 * Sends analytics calls to up to three back ends: Umeng, TalkingData and the AnalyzeReyun wrapper.
 * Init reads the key array and sets one flag per back end it starts. Every later method checks
 * those flags, so a back end that was never configured is skipped without any message. Before
 * Init, all flags are false and no call reaches any back end.
 */
using System.Collections.Generic;

namespace BelviNia.EvviTec.Analyze
{
    public class TJAnalyze : AnalyzeBase
    {
        /// <summary>
        /// Created only when key[3] is present, and used only behind the hasReyun check.
        /// </summary>
        AnalyzeReyun reyun;
        private bool hasUmeng;
        private bool hasTD;
        private bool hasReyun;
        /// <summary>
        /// key[1], key[2] and key[3] enable Umeng, TalkingData and Reyun respectively. key[0] goes
        /// to each of them as the second argument. A null entry or a shorter array leaves that back
        /// end off: {"c", null, "t"} starts only TalkingData.
        /// </summary>
        public override void Init(params string[] key)
        {
            if (key.Length > 1 && key[1] != null)
            {
                BelviNia.Analyze.Umeng.Analytics.StartWithAppKeyAndChannelId(key[1], key[0]);
                hasUmeng = true;
            }
            if (key.Length > 2 && key[2] != null)
            {
                TalkingDataGA.OnStart(key[2], key[0]);
                hasTD = true;
            }
            if (key.Length > 3 && key[3] != null)
            {
                // Register and Login are sent right after init, so every Reyun start reports both.
                reyun = new AnalyzeReyun();
                reyun.Init(key[3], key[0]);
                reyun.Register();
                reyun.Login();
                hasReyun = true;
            }
        }

        public void Events(string event_name, Dictionary<string, string> dict = null)
        {
            if(hasUmeng)
            {
                // Umeng has separate calls with and without attributes, so a null dict uses the
                // plain one. TalkingData and Reyun receive dict as it is, including null.
                if(dict != null)
                {
                    BelviNia.Analyze.Umeng.Analytics.Event(event_name, dict);
                }
                else
                {
                    BelviNia.Analyze.Umeng.Analytics.Event(event_name);
                }
            }
            if(hasTD)
            {
                TalkingDataGA.OnEvent(event_name, dict);
            }
            if (hasReyun)
            {
                reyun.Event(event_name, dict);
            }
        }

        /// <summary>
        /// Begin and end calls go to Umeng page tracking and TalkingData missions; Reyun receives
        /// neither. EventsEnd should get the same name that was passed here.
        /// </summary>
        public void EventsBegin(string event_name)
        {
            if(hasUmeng)
            {
                BelviNia.Analyze.Umeng.Analytics.PageBegin(event_name);
            }
            if(hasTD)
            {
                TDGAMission.OnBegin(event_name);
            }
        }
        public void EventsEnd(string event_name)
        {
            if (hasUmeng)
            {
                BelviNia.Analyze.Umeng.Analytics.PageEnd(event_name);
            }
            if (hasTD)
            {
                TDGAMission.OnCompleted(event_name);
            }
        }
        
        /// <summary>
        /// Level start, finish and fail are sent to Umeng only.
        /// </summary>
        public void AnalyzeStartLevel(string level)
        {
            if(hasUmeng)
            {
                BelviNia.Analyze.Umeng.GA.StartLevel(level);
            }
        }
        public void AnalyzeFinishLevel(string level)
        {
            if (hasUmeng)
            {
                BelviNia.Analyze.Umeng.GA.FinishLevel(level);
            }
        }
        public void AnalyzeFailLevel(string level)
        {
            if (hasUmeng)
            {
                BelviNia.Analyze.Umeng.GA.FailLevel(level);
            }
        }

        public void Pay(string price, string productDes, string productAmount)
        {
            // A null amount defaults to one unit.
            if (productAmount == null)
            {
                productAmount = "1";
            }
            if(hasUmeng)
            {
                // price and productAmount must parse as doubles, for example "6" and "1".
                // Otherwise double.Parse throws here and the later back ends never run. The
                // payment source is always reported as Paypal.
                BelviNia.Analyze.Umeng.GA.Pay(double.Parse(price), BelviNia.Analyze.Umeng.GA.PaySource.Paypal, double.Parse(productAmount));
            }
            if(hasTD)
            {
                // Both ids come from the current tick count. They are read separately, so they may
                // differ.
                string orderId = System.DateTime.Now.Ticks.ToString();
                string transactionId = System.DateTime.Now.Ticks.ToString();
                double currencyAmount = double.Parse(price);
                string currencyType = "CNY";
                double virtualCurrencyAmount = double.Parse(productAmount);
                string paymentType = "unknown";

                TDGAVirtualCurrency.OnChargeRequest(orderId, transactionId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
				// The request and its success are reported back to back under the same orderId.
				TDGAVirtualCurrency.OnChargeSuccess( orderId );
            }
            if (hasReyun)
            {
                // Reyun receives the raw strings, including the defaulted amount.
                reyun.Pay(price, productDes, productAmount);
            }
        }

        /// <summary>
        /// Economy and Quest reach Reyun only.
        /// </summary>
        public void Economy(string itemName, string itemAmount, string itemTotalPrice)
        {
            if (hasReyun)
            {
                reyun.Economy(itemName, itemAmount, itemTotalPrice);
            }
        }

        public void Quest(string questId, string questStatu, string questType)
        {
            if(hasReyun)
            {
                reyun.Quest(questId, questStatu, questType);
            }
        }

        /// <summary>
        /// Ends the TalkingData session and sends Reyun its exit call. Umeng gets no quit call
        /// here.
        /// </summary>
        public void QuitGame()
        {
            if (hasTD)
            {
                TalkingDataGA.OnEnd();
            }
            if(hasReyun)
            {
                reyun.OnExitGame();
            }
        }
    }
}

/*
 * Sells products through an Android Java object while keeping every unfinished order in a JSON
 * file under Application.persistentDataPath. Purchase writes the order to the file before calling
 * Pay, and the order id links the file entry, the payCallbacks entry and every reply message.
 * Replies come as 'id|pay|result' or, after a detail query, as 'id|order|result|mode', where mode
 * is the word passed to GetOrderDetail. QueryAll restores purchases by querying each stored order
 * and collecting successes until restoreCheckList empties. Restored orders stay on file until
 * Consume removes them.
 */
using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.IAP;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.SDK.HMS
{
    public class Manager : TJIap.Api
    {
        public string appId;
        public string cpId;

        public string pay_private_key;
        public string pay_public_key;

        //联机模式
        public bool isGame;
        public string game_private_key;
        public string game_public_key;

        void Start()
        {
            DoInit();
        }

        AndroidJavaObject jo;

        /// <summary>
        /// Runs only on Android: binds jo, then passes the app and pay settings to Init. When
        /// isGame is set, the game keys go to InitGame and a login starts right after.
        /// </summary>
        public override void OnInit()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        using (AndroidJavaClass jc = new AndroidJavaClass("tj.sdk.HMS.Act"))
                        {
                            jo = jc.GetStatic<AndroidJavaObject>("instance");
                        }
                        jo.Call("Init", appId, cpId, pay_private_key, pay_public_key, "Example Games Ltd.");
                        if (isGame) {
                            jo.Call("InitGame", game_private_key, game_public_key);
                            jo.Call("GameLogin");     
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Holds the callbacks of purchases made in this session, keyed by order id. Replies for
        /// ids not in it still update the order file.
        /// </summary>
        Dictionary<string, CallbackInfo> payCallbacks = new Dictionary<string, CallbackInfo>();
        /// <summary>
        /// Ids of stored orders whose restore answer has not arrived yet; the query ends when this
        /// list becomes empty.
        /// </summary>
        List<string> restoreCheckList = new List<string>();

        public void HMS_OnCallback(string str)
        {
            Debug.Log("HMS_OnCallback = " + str);
            var strs = str.Split('|');
            string id = strs[0];

            // strs[0] is the order id and strs[1] the message kind. For example,
            // 'a1b2|pay|success' runs EventType.发放奖励 for order a1b2 and deletes that order from
            // the file.
            switch (strs[1])
            {
                case "pay":
                    switch (strs[2])
                    {
                        case "success":
                            if (payCallbacks.ContainsKey(id)) payCallbacks[id].Run(EventType.发放奖励);
                            RemoveOrder(id);
                            break;
                        case "fail":
                            if (payCallbacks.ContainsKey(id)) payCallbacks[id].Run(EventType.不发奖励);
                            RemoveOrder(id);
                            break;
                        // The result is not final yet, so a detail query with mode pay is sent;
                        // its answer comes back as an order message.
                        case "check":
                            jo.Call("GetOrderDetail", id, "pay");
                            break;
                    }
                    break;
                case "order":
                    {
                        // GetOrder returns a new, empty Order when the id is not on file.
                        Order order = GetOrder(id);
                        switch (strs[2])
                        {
                            case "success":
                                switch (strs[3])
                                {
                                    case "pay":
                                        if (payCallbacks.ContainsKey(id)) payCallbacks[id].Run(EventType.发放奖励);
                                        RemoveOrder(id);
                                        break;
                                    case "restore":
                                        TJIap.Param param = new TJIap.Param();
                                        param.order = order;
                                        param.product = order.product;
                                        // Restored successes are collected in restoreList but kept
                                        // on file; Consume deletes them by id.
                                        restoreList.Add(param);
                                        break;
                                }
                                break;
                            case "fail":
                                switch (strs[3])
                                {
                                    case "pay":
                                        if (payCallbacks.ContainsKey(id)) payCallbacks[id].Run(EventType.不发奖励);
                                        break;
                                }
                                RemoveOrder(id);
                                break;
                            // The order is still pending, so it is kept for later checks unless it
                            // is more than 24 hours old. For example, an order created at 09:00
                            // and answered at 10:00 the next day is 25 hours old and is deleted.
                            case "wait":
                                switch (strs[3])
                                {
                                    case "pay":
                                        if (payCallbacks.ContainsKey(id)) payCallbacks[id].Run(EventType.不发奖励);
                                        break;
                                }
                                if (order.date.AddHours(24) < DateTime.Now)
                                {
                                    RemoveOrder(id);
                                }
                                break;
                            case "nothing":
                                break;
                        }

                        // Every order answer in restore mode ticks its id off, whatever its
                        // result. The last one runs restoreCallback with EventType.结束 and the
                        // collected list.
                        if (strs[3] == "restore")
                        {
                            restoreCheckList.Remove(id);
                            if (restoreCheckList.Count == 0)
                            {
                                restoreCallback.Run(EventType.结束, restoreList);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The order is saved under a new GUID before Pay is called, so a reply or a later restore
        /// can find it by that id.
        /// </summary>
        public override void Purchase(TJIap.Param param)
        {
            Order order = new Order();
            order.id = Guid.NewGuid().ToString();
            order.product = param.product;
            order.date = DateTime.Now;
            AddOrder(order);
            payCallbacks[order.id] = param.cbi;
            jo.Call("Pay", order.id, param.product.price, param.product.name, param.product.description);
        }

        CallbackInfo restoreCallback;
        List<TJIap.Param> restoreList;
        /// <summary>
        /// Clears any previous check list and starts a fresh restoreList, then sends one detail
        /// query per stored order.
        /// </summary>
        public override void QueryAll(TJIap.Param param)
        {
            restoreCallback = param.cbi;
            restoreCheckList.Clear();
            restoreList = new List<TJIap.Param>();
            var orderList = LoadOrders();
            foreach (var order in orderList)
            {
                restoreCheckList.Add(order.id);
                jo.Call("GetOrderDetail", order.id, "restore");
            }
            // With no order kept, there is nothing to ask: the query ends at once with none.
            if (restoreCheckList.Count == 0)
            {
                restoreCallback.Run(EventType.结束, restoreList);
            }
        }

        public override void Consume(TJIap.Param param)
        {
            RemoveOrder(param.order.id);
        }

        #region Order

        static string ordersFile = "HMS.Orders";

        class Order : TJIap.Order
        {
            public Data product = new Data();
        }

        static void AddOrder(Order order)
        {
            if (order == null) return;
            List<Order> orders = LoadOrders();
            orders.Add(order);
            SaveOrders(orders);
        }

        static void RemoveOrder(string id)
        {
            // Rewrites the file without the given id. Entries with a null id are dropped as well.
            List<Order> orders = new List<Order>();
            foreach (var o in LoadOrders())
            {
                if (o.id != id && o.id != null)
                {
                    orders.Add(o);
                }
            }
            SaveOrders(orders);
        }

        static Order GetOrder(string id)
        {
            foreach (Order order in LoadOrders())
            {
                if (order.id == id)
                {
                    return order;
                }
            }
            return new Order();
        }

        static void ClearOrders()
        {
            SaveOrders(new List<Order>());
        }

        /// <summary>
        /// A missing file yields an empty list; otherwise the file holds a JSON array of Order.
        /// </summary>
        static List<Order> LoadOrders()
        {
            List<Order> orders = new List<Order>();
            FileInfo fi = new FileInfo(Path.Combine(Application.persistentDataPath, ordersFile));
            if (fi.Exists)
            {
                using (StreamReader sr = fi.OpenText())
                {
                    orders = JsonConvert.DeserializeObject<List<Order>>(sr.ReadToEnd());
                }
            }
            return orders;
        }

        /// <summary>
        /// CreateText replaces the whole file, so each save writes the complete list.
        /// </summary>
        static void SaveOrders(List<Order> orders)
        {
            using (StreamWriter sw = new FileInfo(Path.Combine(Application.persistentDataPath, ordersFile)).CreateText())
            {
                sw.Write(JsonConvert.SerializeObject(orders));
            }
        }

        #endregion
    }
}

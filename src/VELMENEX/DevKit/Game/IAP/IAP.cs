/*
 * Keeps the product table and the store hooks. OnInit parses each JSON string in dataList into
 * Data, logging and skipping any that fail, and the static lookups read it through instance, whose
 * first access runs OnInit. Abstract hooks purchase, consume and query all products, each taking a
 * Param with the chosen Data and its callback.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;

using VELMENEX.DevKit;

namespace VELMENEX.DevKit.Game.IAP
{
    public class Manager : KBI<Manager>
    {
        public string[] dataList;

        List<Data> datas;

        public override void OnInit()
        {
            base.OnInit();

            datas = new List<Data>();
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Length; i++)
                {
                    try
                    {
                        // Data inherits name, price, description, restore and subs, so an entry
                        // like {"id":"p1","price":0.99,"subs":false} fills id, price and subs and
                        // leaves the other fields at their defaults.
                        Data data = JsonConvert.DeserializeObject<Data>(dataList[i]);
                        datas.Add(data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        //所有商品配置
        public static List<Data> GetProducts
        {
            get
            {
                return instance.datas;
            }
        }

        //通过ID获取商品配置
        public static Data GetDataById(string id)
        {
            // Returns the first product with this id, or null.
            return instance.datas.Find(item => item.id == id);
        }

        //通过名称获取商品配置
        public static Data GetDataByName(string name)
        {
            return instance.datas.Find(item => item.name == name);
        }
    }

    public abstract class APurchase : KBI<APurchase>
    {
        //购买
        public abstract void Purchase(Param param);
    }

    public abstract class AConsume : KBI<AConsume>
    {
        //消费
        public abstract void Consume(Param param);
    }

    public abstract class AQueryAll : KBI<AQueryAll>
    {
        //恢复历史消费品
        public abstract void QueryAll(Param param);
    }

    public class Param
    {
        public Data data;
        //购买回调
        public CallbackInfo cbi = new CallbackInfo();
    }

    public class Data : DataBase.Product.Data
    {
        public string id;
    }
}

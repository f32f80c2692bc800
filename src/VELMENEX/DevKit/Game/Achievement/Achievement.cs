/*
 * Keeps the achievement table. OnInit parses each JSON string in dataList into Data, logging and
 * skipping entries that fail, and the static getters read that list through instance, whose first
 * access runs OnInit. AShowAchievement is the display hook, and Param pairs a Data with its
 * CallbackInfo.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using Newtonsoft.Json;

namespace VELMENEX.DevKit.Game.Achievement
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

        //所有配置
        public static List<Data> GetAchievements
        {
            get
            {
                // Returns the live list, not a copy, so a change made by one caller is seen by
                // every lookup.
                return instance.datas;
            }
        }

        //通过ID获取配置
        public static Data GetDataById(string id)
        {
            // Returns the first match only, or null when no entry has that id.
            return instance.datas.Find(item => item.id == id);
        }

        //通过名称获取配置
        public static Data GetDataByName(string name)
        {
            return instance.datas.Find(item => item.name == name);
        }
    }

    public abstract class AShowAchievement : KBI<AShowAchievement>
    {
        public abstract void ShowAchievement(Param param);
    }

    public class Param
    {
        public Data data;
        public CallbackInfo cbi = new CallbackInfo();
    }

    public class Data
    {
        public string id;
        public string name;
    }
}

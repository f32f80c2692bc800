/*
 * Keeps the leaderboard table and hooks. OnInit parses each JSON string in dataList into Data,
 * logging and skipping any that fail, and the static getters read it through instance, whose first
 * access runs OnInit. AReportScore and AShowLeaderboard take a Param holding the board's Data, the
 * score and a callback.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;

namespace VELMENEX.DevKit.Game.Leaderboard
{
    public class Manager : KBI<Manager>
    {
        public string[] dataList;

        List<Data> datas;

        public override void OnInit()
        {
            base.OnInit();

            datas = new List<Data>();
            // A null dataList leaves an empty list, so lookups return null rather than throwing.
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
        public static List<Data> GetLeaderboards
        {
            get
            {
                // The live list is returned, not a copy; a caller that changes it changes it for
                // every lookup.
                return instance.datas;
            }
        }

        //通过ID获取配置
        public static Data GetDataById(string id)
        {
            return instance.datas.Find(item => item.id == id);
        }

        //通过名称获取配置
        public static Data GetDataByName(string name)
        {
            return instance.datas.Find(item => item.name == name);
        }
    }

    public abstract class AReportScore : KBI<AReportScore>
    {
        public abstract void ReportScore(Param param);
    }

    public abstract class AShowLeaderboard : KBI<AShowLeaderboard>
    {
        public abstract void ShowLeaderboard(Param param);
    }

    public class Param
    {
        public Data data;
        public int score;
        public CallbackInfo cbi = new CallbackInfo();
    }

    public class Data
    {
        public string id;
        public string name;
    }
}

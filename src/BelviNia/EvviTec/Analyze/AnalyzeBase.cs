/*
 * Base for the analytics wrappers. Each subclass keeps its Java bridge object in jo and must
 * override Init; the default Init only logs an error.
 */
using BelviNia.Tools;
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
    public class AnalyzeBase:TJLogger
    {
        protected AndroidJavaObject jo;


        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

    }
}

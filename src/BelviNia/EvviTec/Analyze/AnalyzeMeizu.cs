/*
 * Creates the com.tj.mz.main Java object and starts it with a static init call on the first two
 * keys, so Init needs at least two keys.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
    /// <summary>
    /// 魅族统计分析
    /// </summary>
    public class AnalyzeMeizu:AnalyzeBase
    {
        public override void Init(params string[] key)
        {
            jo = new AndroidJavaObject("com.tj.mz.main");
            jo.CallStatic("init", key[0], key[1]);
            TJLog("魅族统计初始化完成");
        }
    }
}

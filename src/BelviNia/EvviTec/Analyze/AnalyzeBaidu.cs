/*
 * Creates the com.baidu.dujia.Main Java object and calls its three setup methods in a fixed order.
 * Any key arguments are ignored.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Analyze
{
	/// <summary>
	/// 百度统计
	/// </summary>
	public class AnalyzeBaidu:AnalyzeBase
	{
		public override void Init(params string[] key)
		{
			jo = new AndroidJavaObject("com.baidu.dujia.Main");
			jo.Call("checkShouzhu");
			jo.Call("initTongji");
			jo.Call("checkGengxin");
            TJLog("百度统计初始化完成");
		}
	}
}

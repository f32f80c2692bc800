/*
 * Init builds the Java-side Main object once, while none is held, and calls its Init with a fixed
 * app id.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
	public class MdwgAds : AdsBase 
	{
		public override void Init(params string[] key)
		{
			if (jo == null)
			{
				jo = new AndroidJavaObject("com.tj.mdwg.Main");
				jo.Call ("Init", "YOUR_MDWG_APP_ID");
			}

		}



	}
}

/*
 * Creates its Java object and calls init with key[0] when present, and overrides no other AdsBase
 * members.
 */
using BelviNia.EvviTec.Ads;

#region   LockAds
namespace BelviNia.EvviTec.Ads
{
    public class LockAds : AdsBase
    {
        public override void Init(params string[] key)
        {
            jo = new UnityEngine.AndroidJavaObject("com.dtsea.Main");
            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
        }
    }
}
#endregion

/*
 * The two rotating promo kinds TJMain handles: the small icon and the interstitial insert.
 */
namespace BelviNia.EvviTec.TJMiniAd
{
    public enum ADTYPE
    {
        icon,
        insert
    }
}

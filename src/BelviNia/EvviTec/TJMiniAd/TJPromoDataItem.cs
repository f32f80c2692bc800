/*
 * Holds one fixed promo slot: TJMain finds it by id and sets sprite once the image at imageUrl has
 * loaded.
 */
using UnityEngine;

namespace BelviNia.EvviTec.TJMiniAd
{
    /// <summary>
    /// 固定广告位的数据: 图片地址和加载好的图片
    /// </summary>
    public class TJPromoDataItem
    {
        public string id = "";

        public string imageUrl = "";

        public Sprite sprite;
    }
}

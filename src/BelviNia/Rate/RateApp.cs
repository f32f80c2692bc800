/*
 * Lists the store channels that TJSDKBase.RateGame accepts. appstore goes to the iOS feedback
 * call, and every other value, unknown included, opens the market page for the running app's
 * identifier.
 */
namespace BelviNia.Rate
{
    /// <summary>
    /// 评价游戏：TJSDKBase.RateGame 打开渠道的应用商店
    /// </summary>
    public class RateApp
    {
        public enum Channel
        {
            unknown,
            appstore,
            google,
            oppo,
            vivo,
            huawei,
            meizu,
            jinli,
            lenovo,
            coolpay,
            yyb,
            qihoo,
            xiaomi,
            m4399,
            jiuyou,
            baidu,
            nubia,
            samsung,
            taptap,
            haoyou,
            xiaoqi,
            youyi,
            sougou,
            anzhi,
            ppzs,
            mmy,
            dangle,
            cczs,
            guopan,
            yyh,
            mzw,
            tongbu,
            yiwan
        }
    }
}

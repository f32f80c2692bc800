namespace VELMENEX.DevKit
{
    /// <summary>
    /// The keys that providers run on a CallbackInfo to report an ad or a payment.
    /// </summary>
    public enum EventType
    {
        曝光,
        关闭,
        结束,
        没有广告,
        发放奖励,
        不发奖励
    }
}

/// <summary>
/// 广告地区开关。起始为 UnInit；Java 端定位后把结果（状态名）发给 TJSDK 的 OnAdLocation。
/// NullLoc：没取到地区；AppStore：商店审核地区；Open：开放广告；Close：关闭广告。
/// </summary>
public class AdLocation
{
    public enum AdLocState
    {
        UnInit,
        NullLoc,
        AppStore,
        Open,
        Close
    }

    public AdLocState state = AdLocState.UnInit;
}

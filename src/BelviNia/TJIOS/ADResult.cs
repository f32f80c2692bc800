namespace BelviNia.TJIOS
{
    /// <summary>
    /// 广告回调结果，TJHeyzap 把 Heyzap 的广告状态转成它，作为 CallBackInfo 的键
    /// </summary>
    public enum ADResult
    {
        SHOW,
        NOAD,
        CLICK,
        STARTSHOW,
        HIDE,
        STARTAUDIO,
        ENDAUDIO,
        REWARD,
        NOREWARD
    }
}

namespace BelviNia.TJIOS
{
    /// <summary>
    /// GameCenter 登录结果，iOSGameCenter.Connect 作为 CallBackInfo 的键
    /// </summary>
    public enum ConnectResult
    {
        SUCCESS,
        FAIL
    }
}

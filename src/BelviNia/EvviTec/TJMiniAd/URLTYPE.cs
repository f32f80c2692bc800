namespace BelviNia.EvviTec.TJMiniAd
{
    /// <summary>
    /// h5: 打开 clickUrl 网页; app: 安卓上打开应用市场的 packages 页面, 其他平台打开 clickUrl
    /// </summary>
    public enum URLTYPE
    {
        h5,
        app
    }
}

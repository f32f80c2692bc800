namespace BelviNia.Data
{
    /// <summary>
    /// SDK 数据：公开的静态字段，Demo 按名字读取
    /// </summary>
    public static class SDKData
    {
    }
}

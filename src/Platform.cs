/// <summary>
/// 分享平台，名字原样传给 Java 端
/// </summary>
public enum Platform
{
    WEIXIN,
    QQ,
    SINA
}

// Stand-in for Bugly's Unity plugin (BuglyAgent), the crash reporter whose C# part NuGet does not
// serve. The service is not rebuilt: ConfigDefault keeps the channel, version and user, and
// InitWithAppId writes them to the log with the app id.
using UnityEngine;

public static class BuglyAgent
{
    private static string channel, version, user;
    private static long delay;

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        BuglyAgent.channel = channel;
        BuglyAgent.version = version;
        BuglyAgent.user = user;
        BuglyAgent.delay = delay;
    }

    public static void InitWithAppId(string appId)
    {
        Debug.Log("BuglyAgent Init " + appId + " channel=" + channel + " version=" + version + " user=" + user + " delay=" + delay);
    }
}

// Stand-in for Unity's Social API types (UnityEngine.SocialPlatforms). Game Center is a sign-in
// service: not rebuilt.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }

        double percentCompleted { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }

        string title { get; }
    }
}

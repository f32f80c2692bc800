// Stand-in for Unity's UnityEngine.iOS namespace. Code in src/ names the namespace in an alias and
// calls none of its members.
namespace UnityEngine.iOS
{
    public static class Device
    {
    }
}

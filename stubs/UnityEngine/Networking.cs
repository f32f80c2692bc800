// Stand-in for Unity's UnityEngine.Networking namespace. Code in src/ names the namespace in an
// alias and calls none of its members (WWW does the HTTP).
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}

// Stand-in for DOTween (DG.Tweening), the tweening library: its namespace and the members that
// src/ calls, no more.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

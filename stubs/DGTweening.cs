// Stand-in for the DG.Tweening namespace (DOTween): imported by UserInfo.cs, nothing in it is used.
namespace DG.Tweening
{
    internal class DGTweeningNamespace
    {
    }
}

// Stand-in for the UnityEngine.Networking namespace (Unity engine): imported by RemoteManager.cs, nothing in it is used.
namespace UnityEngine.Networking
{
    internal class NetworkingNamespace
    {
    }
}

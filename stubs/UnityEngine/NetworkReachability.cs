// Stand-in for UnityEngine.NetworkReachability (Unity engine): what Application.internetReachability
// answers (values as in Unity); the host sets it through Engine.Reachability.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }
}

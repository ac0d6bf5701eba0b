// Stand-in for UnityEngine.ILogger (Unity engine): Debug.unityLogger; logEnabled switches Debug output.
namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }
}

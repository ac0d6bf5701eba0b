// Part of the engine stand-in (not Unity API): the ILogger behind Debug.unityLogger.
namespace UnityEngine
{
    internal sealed class UnityLogger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }
}

// Stand-in for UnityEngine.CustomYieldInstruction (Unity engine): a coroutine yielding one waits while
// keepWaiting is true (checked once a frame, after Update).
namespace UnityEngine
{
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}

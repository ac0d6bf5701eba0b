// Stand-in for UnityEngine.YieldInstruction (Unity engine): the base of what a coroutine can yield to wait.
namespace UnityEngine
{
    public class YieldInstruction
    {
        // Hook for the coroutine runner: a coroutine that yielded this instruction waits while it is true.
        // Other stand-ins (e.g. a tween's WaitForCompletion) override it.
        internal virtual bool KeepWaiting
        {
            get { return false; }
        }
    }
}

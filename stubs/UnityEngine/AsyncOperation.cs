// Stand-in for UnityEngine.AsyncOperation (Unity engine): an operation that finishes later (a scene load);
// a coroutine yielding it waits until it is done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        internal AsyncOperation()
        {
        }

        internal override bool KeepWaiting
        {
            get { return !m_IsDone; }
        }
    }
}

// Stand-in for UnityEngine.Playables.IPlayableBehaviour (Unity engine): the interface of the behaviours a
// ScriptPlayable<T> runs; PlayableBehaviour implements it.
namespace UnityEngine.Playables
{
    public interface IPlayableBehaviour
    {
    }
}

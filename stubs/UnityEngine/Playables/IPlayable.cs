// Stand-in for UnityEngine.Playables.IPlayable (Unity engine): implemented by the playable handles
// (Playable, ScriptPlayable<T>) that PlayableExtensions work on.
namespace UnityEngine.Playables
{
    public interface IPlayable
    {
    }
}

// Stand-in for IExposedPropertyTable (Unity engine): the table that resolves ExposedReference<T> values
// (PlayableGraph.GetResolver gives the playing PlayableDirector).
namespace UnityEngine.Playables
{
    public interface IExposedPropertyTable
    {
    }
}

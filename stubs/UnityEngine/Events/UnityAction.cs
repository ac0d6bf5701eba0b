// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the parameterless callback that
// UnityEvent.AddListener takes.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

// Stand-in for UnityEngine.Events.UnityAction<T0> (Unity engine): the one-argument callback of
// UnityEvent<T0>.AddListener and SceneManager.sceneUnloaded.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}

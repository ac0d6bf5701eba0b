// Stand-in for UnityEngine.SceneManagement.LoadSceneMode (Unity engine): how a scene is loaded.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }
}

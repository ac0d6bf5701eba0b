// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): loads scenes. A scene's root
// objects are made by the builder the host registered for its name (Engine.RegisterScene). LoadScene
// takes effect at the end of the current frame (of the next one when called between frames, e.g. by the
// host or a click it sends); LoadSceneAsync a frame later.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private SceneManager()
        {
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, null);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestLoad(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers == null)
            {
                return;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(scene, mode);
                }
                catch (System.Exception e)
                {
                    MessageDispatch.LogException(e);
                }
            }
        }

        internal static void RaiseSceneUnloaded(Scene scene)
        {
            UnityAction<Scene> handlers = sceneUnloaded;
            if (handlers == null)
            {
                return;
            }
            foreach (UnityAction<Scene> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(scene);
                }
                catch (System.Exception e)
                {
                    MessageDispatch.LogException(e);
                }
            }
        }

        internal static void ClearHandlers()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}

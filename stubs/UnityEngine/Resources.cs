// Stand-in for UnityEngine.Resources (Unity engine): loads the game's assets and prefabs by path.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return ResourceLoader.Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)ResourceLoader.Load(path, typeof(T));
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.m_IsDone = true;
            return operation;
        }
    }
}

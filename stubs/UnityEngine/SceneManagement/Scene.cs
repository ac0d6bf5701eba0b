// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a loaded scene, known by its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int m_Handle;
        private readonly string m_Name;

        internal Scene(int handle, string name)
        {
            m_Handle = handle;
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
        }
    }
}

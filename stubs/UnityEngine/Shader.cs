// Stand-in for UnityEngine.Shader (Unity engine): a shader known by name only; every shader is supported.
namespace UnityEngine
{
    public class Shader : Object
    {
        internal Shader()
        {
        }

        internal Shader(string shaderName)
        {
            name = shaderName;
        }

        /// <summary>A shader of that name (there is no shader library to miss).</summary>
        public static Shader Find(string name)
        {
            return new Shader(name);
        }

        public bool isSupported
        {
            get { return true; }
        }
    }
}

// Stand-in for UnityEngine.Material (Unity engine): a shader and its properties, kept in dictionaries.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        internal Shader m_Shader;
        internal string[] m_ShaderKeywords = new string[0];
        internal readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        internal readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        /// <summary>A copy of another material: its shader, keywords and properties.</summary>
        internal Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
            m_ShaderKeywords = (string[])source.m_ShaderKeywords.Clone();
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public string[] shaderKeywords
        {
            get { return (string[])m_ShaderKeywords.Clone(); }
            set { m_ShaderKeywords = value != null ? (string[])value.Clone() : new string[0]; }
        }

        public Texture mainTexture
        {
            // Unity takes the shader's property marked as the main texture, which is _MainTex by
            // default; here _MainTex is always used.
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        /// <summary>
        /// Unity's GetFloat, GetVector and GetTexture are public; here they are internal.
        /// </summary>
        internal float GetFloat(string name)
        {
            float f;
            return m_Floats.TryGetValue(name, out f) ? f : 0f;
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Vectors[name] = value;
        }

        internal Vector4 GetVector(string name)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(name, out v) ? v : new Vector4(0f, 0f, 0f, 0f);
        }

        internal void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        internal Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        /// <summary>Copies every property value of mat into this material (not the shader).</summary>
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null)
            {
                return;
            }
            foreach (KeyValuePair<string, float> p in mat.m_Floats)
            {
                m_Floats[p.Key] = p.Value;
            }
            foreach (KeyValuePair<string, Vector4> p in mat.m_Vectors)
            {
                m_Vectors[p.Key] = p.Value;
            }
            foreach (KeyValuePair<string, Color> p in mat.m_Colors)
            {
                m_Colors[p.Key] = p.Value;
            }
            foreach (KeyValuePair<string, Texture> p in mat.m_Textures)
            {
                m_Textures[p.Key] = p.Value;
            }
        }
    }
}

// Stand-in for UnityEngine.AnimatorControllerParameter (Unity engine): one parameter of an animator
// controller: its name, type and default value.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimatorControllerParameter
    {
        internal string m_Name = "";
        internal AnimatorControllerParameterType m_Type = AnimatorControllerParameterType.Float;
        internal float m_DefaultFloat;
        internal int m_DefaultInt;
        internal bool m_DefaultBool;

        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal AnimatorControllerParameterType type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
    }
}

// Stand-in for TORVILOR.SettingAsset (company SDK settings): the language, English until the game sets it
// (ApplicationScene sets Chinese at every start).
using UnityEngine;

namespace TORVILOR
{
    public class SettingAsset : ScriptableObject
    {
        private SystemLanguage m_Language = SystemLanguage.English;

        public SystemLanguage Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }
    }
}

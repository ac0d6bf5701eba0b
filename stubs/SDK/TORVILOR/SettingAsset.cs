// Stand-in for TORVILOR.SettingAsset (company SDK settings): the language, from GAME_LANGUAGE (a SystemLanguage
// name) when set, else English.
using System;
using UnityEngine;

namespace TORVILOR
{
    public class SettingAsset : ScriptableObject
    {
        private SystemLanguage m_Language = DefaultLanguage();

        public SystemLanguage Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        private static SystemLanguage DefaultLanguage()
        {
            string setting = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
            SystemLanguage language;
            if (!string.IsNullOrEmpty(setting)
                && Enum.TryParse(setting.Trim(), true, out language)
                && Enum.IsDefined(typeof(SystemLanguage), language))
            {
                return language;
            }
            return SystemLanguage.English;
        }
    }
}

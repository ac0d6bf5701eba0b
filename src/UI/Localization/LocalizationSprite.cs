/*
 * Sets an Image's sprite once in Start, choosing the Chinese sprite for any Chinese language
 * setting and the English sprite otherwise. It can also resize the Image to the sprite's native
 * size. A later language change does not refresh the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.Localization;

namespace UI.Localization
{
    public class LocalizationSprite : MonoBehaviour
    {
        [System.Serializable]
        private class LocalSprite
        {
            public Sprite sprite;
            public SystemLanguage systemLanguage = SystemLanguage.Chinese;
        }

        [SerializeField]
        private Image m_Image = null;
        [SerializeField]
        private bool m_IsSetNativeSize;
        [SerializeField]
        private Sprite m_EnglishSprite = null;
        [SerializeField]
        private Sprite m_ChineseSprite = null;

        private void Start()
        {
            m_Image.sprite = GetLocalizationSprite();
            if (m_IsSetNativeSize)
                m_Image.SetNativeSize();
        }

        private Sprite GetLocalizationSprite()
        {
            SystemLanguage nowLang = TORVILOR.SettingReader.ScriptableObject.Language;
            if (nowLang == SystemLanguage.ChineseTraditional || nowLang == SystemLanguage.ChineseSimplified ||
                nowLang == SystemLanguage.Chinese)
                return m_ChineseSprite;
            return m_EnglishSprite;
        }

        void Reset()
        {
            // Editor reset fills the Image from the same GameObject, so it seldom needs manual
            // wiring.
            m_Image = GetComponent<Image>();
        }
    }
}

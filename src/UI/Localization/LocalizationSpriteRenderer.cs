/*
 * Chooses the SpriteRenderer's sprite at start from the configured language. Any Chinese variant
 * gets the Chinese sprite, and every other language gets the English one.
 */
using UnityEngine;

namespace UI.Localization
{
    public class LocalizationSpriteRenderer : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer m_Renderer;

        #region 多语言支持

        [System.Serializable]
        private class LocalSprite
        {
            public SystemLanguage systemLanguage = SystemLanguage.Chinese;
            public Sprite sprite;
        }

        [SerializeField]
        private Sprite m_EnglishSprite;

        [SerializeField]
        private Sprite m_ChineseSprite;
        
        #endregion

        private void Start()
        {
            m_Renderer.sprite = GetLocalizationSprite();
        }

        private Sprite GetLocalizationSprite()
        {
            // The language is read only once at Start, so a later change to the setting does not
            // swap the sprite.
            switch (TORVILOR.SettingReader.ScriptableObject.Language)
            {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseTraditional:
                    return m_ChineseSprite;
            }

            return m_EnglishSprite;
        }

        private void Reset()
        {
            // When the component is reset in the editor, the renderer is filled from this
            // GameObject.
            m_Renderer = GetComponent<SpriteRenderer>();
        }
    }
}

/*
 * On Awake, in edit mode too, applies the shared localization font and the configured text to a
 * Text. A context-menu command reapplies just the text.
 */
using UnityEngine;

namespace UI.Localization
{
    [ExecuteInEditMode]
    public class LocalizationText : MonoBehaviour
    {
        public UnityEngine.UI.Text m_Text;
        public LocalizatoinConfig m_Localization;

        private void Awake()
        {
        	RefreshText(); 
        }

        private void RefreshText()
        {
            if (m_Text != null)
            {
                // The font is assigned only when it differs from the current one.
                if (m_Text.font != LocalizationSetting.Instance.LocalizationFont)
                {
                    m_Text.font = LocalizationSetting.Instance.LocalizationFont;
                }

                if (m_Localization != null)
                {
                    // The config object is assigned straight to a string property, so
                    // LocalizatoinConfig must convert implicitly to string.
                    m_Text.text = m_Localization;
                }
            }
        }

        private void Reset()
        {
        }

        [ContextMenu("Set Config To Text")]
        private void SetConfigToText()
        {
            if (m_Localization != null)
            {
                m_Text.text = m_Localization;
            }
        }
    }
}

/*
 * Keeps a key string next to a Text reference, which editor Reset fills from the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Localization
{
    public class LocalizationStore : MonoBehaviour
    {
        [SerializeField]
        private Text m_Text;

        public string m_key;

        void Awake()
        {
        }

        private void Reset()
        {
            m_Text = gameObject.GetComponent<Text>();
        }
    }
}

// Stand-in for UnityEngine.UI.InputField (Unity UI): a text box. InputDriver.EndEdit types into it and
// ends the edit, which runs onEndEdit (prefab-wired calls, e.g. UITest.OnEndInputLevel) with the text.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        internal class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = string.Empty;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        internal SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }

        internal void EndEdit(string newText)
        {
            text = newText;
            m_OnEndEdit.Invoke(m_Text);
        }
    }
}

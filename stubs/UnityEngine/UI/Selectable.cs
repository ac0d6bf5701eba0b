// Stand-in for UnityEngine.UI.Selectable (Unity UI): the base of the controls a player can use (Button,
// Toggle, InputField, Slider); keeps whether it is interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>Whether a click or an edit reaches the control: active, enabled and interactable.</summary>
        internal bool IsUsable()
        {
            return IsActiveAndEnabled() && m_Interactable;
        }
    }
}

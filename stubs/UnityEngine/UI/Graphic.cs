// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of everything the UI draws. Nothing is drawn
// here; the colour is kept (white by default, as Unity).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        // Whether a tap stops on it (Unity's raycastTarget, on by default); read by InputDriver.
        [SerializeField]
        internal bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Sizes the graphic to its content; with no layout here, it changes nothing.</summary>
        public virtual void SetNativeSize()
        {
        }
    }
}

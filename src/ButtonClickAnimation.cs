/*
 * Plays a named Animation clip on this object on each click. Clicks are ignored when a Button here
 * exists and is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickAnimation : MonoBehaviour , IPointerClickHandler {

    public string ClipName = "UIBtn_Click_ScaleBounce";

    private UnityEngine.UI.Button m_Button;
    private Animation m_Animation;

    private void Start()
    {
        m_Button = GetComponent<UnityEngine.UI.Button>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(m_Button != null && !m_Button.interactable)
        {
            return;
        }

        // The Animation component is looked up on the first accepted click and reused afterwards.
        if(m_Animation == null)
        {
            m_Animation = gameObject.GetComponent<Animation>();
        }

        m_Animation.Play(ClipName);
    }

    private void Reset()
    {
    }
}

/*
 * Keeps the skeleton's skin equal to SkinManager's UseSkin, applying it at Start and again on each
 * OnUseSkinChange until destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(SpineAttachmentChange))]
public class SpineAutoAttach : MonoBehaviour
{
    private SpineAttachmentChange spine;

    private void Start()
    {
        spine = GetComponent<SpineAttachmentChange>();
        UpdateSpine();
        if (SkinManager.Instance != null)
        {
            SkinManager.Instance.OnUseSkinChange += UpdateSpine;
        }
    }

    private void OnDestroy()
    {
        if (SkinManager.Instance!=null)
        {
            SkinManager.Instance.OnUseSkinChange -= UpdateSpine;    
        }
    }

    private void UpdateSpine()
    {
        if (spine == null || SkinManager.Instance == null) return;
        // With keepChanged false, the switch drops attachments swapped through ChangeTexture.
        spine.ChangeSkin(SkinManager.Instance.UseSkin, false, false);
    }
}

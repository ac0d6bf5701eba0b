/*
 * At Start, turns on the Mask attachment on this object's SpineAttachmentChange.
 */
using UnityEngine;

public class PlayerTimelineAttach : MonoBehaviour 
{
	void Start () {
        SpineAttachSetting.Instance.SetPlayerAttach(ESpineItem.Mask, GetComponent<SpineAttachmentChange>(), true);
	}
}

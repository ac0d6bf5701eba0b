/*
 * Animator state behaviour that, once per entry into its state, switches one spine attachment on
 * or off after TriggerTime seconds of frame time.
 */
using UnityEngine;

public class AnimatorSpineAttach : StateMachineBehaviour
{
	public ESpineItem AttachItem;
	public float TriggerTime = 0f;
	public bool IsOn = true;

	private float deltaTime = 0f;
	private bool isTrigger = false;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		deltaTime = 0f;
		isTrigger = false;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (isTrigger)
		{
			return;
		}
		deltaTime += Time.deltaTime;

		// With TriggerTime 0 it fires on the first update; a missing SpineAttachmentChange still
		// marks it done, so it is not retried.
		if (deltaTime >= TriggerTime)
		{
			var change = animator.GetComponent<SpineAttachmentChange>();
			if(change != null)
			{
				SpineAttachSetting.Instance.SetPlayerAttach(AttachItem, change, IsOn);
			}
			isTrigger = true;
		}
	}
}

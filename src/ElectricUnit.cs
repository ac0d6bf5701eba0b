/*
 * When a Water-layer body enters the trigger, it plays the electric sound only the first time and
 * shows the child named effect. If the body has a FluidUnit, it electrifies it and fires a Fear
 * reaction.
 */
using UnityEngine;

public class ElectricUnit : MonoBehaviour {
    private bool playSound;
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.attachedRigidbody.gameObject.layer == LayerMask.NameToLayer("Water"))
		{
			if (!playSound)
			{
				playSound = true;
				Common.PlaySoundEffect("Common:electric");
			}
			Transform trans = transform.Find("effect");
			if (trans != null)
			{
				trans.gameObject.SetActive(true);
			}
			var fluid = collision.attachedRigidbody.GetComponent<FluidUnit>();
			if (fluid != null)
			{
				fluid.SetElectric();
                ReactivityTrigger.TriggerReact(ReactivityTrigger.EReact.Fear);
            }
		}
	}
}

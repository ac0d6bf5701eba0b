/*
 * Traps the first Character-layer body that hits it: the body is parented to the bubble, made
 * kinematic with its collider off, and eased toward the bubble's centre each frame. After 1.5
 * seconds the trapped object is finished, as a player with the Stone finish or as an enemy with a
 * normal death.
 */
using UnityEngine;

public class BigBubbleUnit : MonoBehaviour
{
	private Transform target;
	public float LerpSpeed = 1;

	void Update()
	{
		if (target == null)
		{
			return;
		}
		target.position = Vector3.Lerp(target.position, transform.position, Time.deltaTime * LerpSpeed);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		// A bubble holds at most one target, and later hits are ignored.
		if (collision.rigidbody == null || target!=null)
		{
			return;
		}
		if (collision.rigidbody.gameObject.layer!= LayerMask.NameToLayer("Character"))
		{
			return;
		}
		target = collision.rigidbody.transform;
		target.SetParent(transform);
		collision.rigidbody.isKinematic = true;
		collision.collider.enabled = false;
		gameObject.tag = "Untagged";
		gameObject.layer= LayerMask.NameToLayer("OnlyDefault");
		Invoke("SetTargetDead", 1.5f);
	}

	void SetTargetDead()
	{
		if (target == null)
		{
			return;
		}
		if (target.gameObject.CompareTag("Player"))
		{
			var player = target.GetComponent<PlayerController>();
			if (player != null)
			{
				player.SetFinishState(PlayerController.EFinishType.Stone,false);
			}
		}
		else
		{
			var enemy = target.GetComponent<EnemyController>();
			if (enemy != null)
			{
				enemy.Dead(EnemyController.EDeadType.Normal);
			}
		}
	}
}

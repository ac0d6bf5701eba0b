/*
 * An enemy built on EnemyController that works out its own death from collisions. A player
 * touching it is finished with PlayerDeadType, and a listed finish item defeats it and is
 * destroyed. Gas, Hot, DeadObject and fast enough DeadObjectSpeed bodies kill it, and enemies
 * named in List_KillEnemyName are attacked. On death it may drop an item and hides the DeadHide
 * objects. A key enemy also asks GameManager to recheck the level target 1.5 seconds later.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class EnemyCommonUnit : EnemyController, ILevelTarget, IVelocityBeforeCollision
{
	[SerializeField]
	protected bool IsKey;
	[SerializeField]
	private GameObject m_DropItemPrefab;

	/// <summary>
	/// A non-key enemy counts as unlocked at once, and a key enemy only after it has finished.
	/// </summary>
	public bool IsUnlock
	{
		get { return !IsKey || b_IsFinish; }
	}

	public bool IsLevelKey
	{
		get { return IsKey; }
	}

	[Space]
	[SerializeField]
	private List<string> List_KillEnemyName = new List<string>();
	[SerializeField]
	private List<GameObject> List_DetectItem = new List<GameObject>();
	[SerializeField]
	private List<GameObject> List_FinishItem = new List<GameObject>();
	[SerializeField]
	private PlayerController.EFinishType PlayerDeadType = PlayerController.EFinishType.Stone;
	[SerializeField]
	private float m_DropForce = 10;
	[SerializeField]
	private float m_DropTorque = 3;
	[SerializeField]
	private GameObject[] DeadHide;
	protected override void Start()
	{
		base.Start();
		if (List_KillEnemyName.Count > 0)
		{
			List_OtherTag.Add("Enemy");
		}
	}
	void FixedUpdate()
	{
		if (b_IsFinish)
		{
			return;
		}
		VelocityBeforeCollision = m_Rigidbody.velocity;
	}

	protected override bool CompareObjectTag(GameObject obj)
	{
		// Enemy-tagged objects must pass the base check and be listed by name, while any other
		// object passes through the base check or by being in either item list.
		if (obj.tag == "Enemy")
		{
			return base.CompareObjectTag(obj) && List_KillEnemyName.Contains(obj.name);
		}
		return base.CompareObjectTag(obj) || List_DetectItem.Contains(obj) || List_FinishItem.Contains(obj);
	}
	private ContactPoint2D[] contacts;
	public Vector2 VelocityBeforeCollision { get; private set; }
	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.rigidbody == null)
		{
			return;
		}
		// This kill check comes before the b_IsFinish guard, so a finished enemy still attacks the
		// enemies it lists.
		if (collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			var enemy = collision.rigidbody.gameObject.GetComponent<EnemyController>();
			if (enemy != null && List_KillEnemyName.Contains(collision.rigidbody.gameObject.name))
			{
				m_Animator.SetFloat("moveSpeed", 0);
				m_Animator.SetTrigger("attack");
				// The object's name picks the death: ElectricEel gives an electric death, and any
				// other name gives a normal one.
				switch (gameObject.name)
				{
					case "ElectricEel":
						{
							enemy.Dead(EDeadType.Electric);
						}
						break;
					default:
						{
							enemy.Dead(EDeadType.Normal);
						}
						break;
				}
			}
		}

		if (b_IsFinish)
		{
			return;
		}
		// The contacts are copied now, while the collision data is current, for placing the hit
		// particle below.
		contacts = new ContactPoint2D[collision.contacts.Length];
		collision.GetContacts(contacts);
		if (collision.rigidbody.gameObject.CompareTag("Player"))
		{
			m_Animator.SetFloat("moveSpeed", 0);
			m_Animator.SetTrigger("attack");
			collision.rigidbody.gameObject.GetComponent<PlayerController>().SetFinishState(PlayerDeadType, true);
		}
		else if (List_FinishItem.Contains(collision.rigidbody.gameObject))
		{
			SetFinishState();
			m_Animator.SetTrigger("finish");
			m_Animator.SetFloat("moveSpeed", 0); ;
			Destroy(collision.rigidbody.gameObject);
		}
		else
		{
			switch (collision.rigidbody.gameObject.tag)
			{
				case "Gas":
					{
						Dead(EDeadType.Gas);
					}
					break;
				case "Hot":
					{
						Dead(EDeadType.Fire);
					}
					break;
				case "DeadObject":
					{
						// The DeadTargetUnit is read from the collider's own object, which may be
						// a child of the rigidbody's object.
						DeadTargetUnit tempDead = collision.gameObject.GetComponent<DeadTargetUnit>();
						if (tempDead != null)
						{
							Dead(tempDead.EnemyFinishType);
							if (tempDead.IsDelet)
							{
								Destroy(tempDead.gameObject);
							}
						}
						else
						{
							Dead(EDeadType.Normal);
						}
					}
					break;
				case "DeadObjectSpeed":
					{
						// Death needs TUtility.CheckDeadObjectSpeed to accept both stored
						// velocities and the relative velocity, and the other body must implement
						// IVelocityBeforeCollision.
						if (TUtility.CheckDeadObjectSpeed(VelocityBeforeCollision, collision.rigidbody.GetComponent<IVelocityBeforeCollision>().VelocityBeforeCollision, collision.relativeVelocity))
						{
							Dead(EDeadType.Normal);
							var particle = Instantiate(Resources.Load<ParticleSystem>("Particles/shouji"));
							// With no contact point, the particle goes to the other object's
							// position.
							if (contacts.Length > 0)
							{
								particle.transform.position = contacts[0].point;
							}
							else
							{
								particle.transform.position = collision.transform.position;
							}
							Destroy(particle.gameObject, particle.main.duration);
						}
					}
					break;
			}
		}
	}
	public override void Dead(EDeadType dead)
	{
		if (b_IsFinish)
		{
			return;
		}
		base.Dead(dead);
		if (m_DropItemPrefab != null)
		{
			var item = GameObject.Instantiate(m_DropItemPrefab);
			// The item spawns at the collider's vertical offset along the enemy's up axis, and the
			// impulse is scaled by mass, so every item gains an upward speed of m_DropForce.
			item.transform.position = transform.position + transform.up * m_Collider.offset.y;
			var itemRgb = item.GetComponent<Rigidbody2D>();
			itemRgb.AddForce(Vector2.up * m_DropForce * itemRgb.mass, ForceMode2D.Impulse);
			itemRgb.AddTorque(m_DropTorque, ForceMode2D.Impulse);
		}
		if (IsKey)
		{
			StartCoroutine(WaitCheckTarget());
		}
		foreach (var n in DeadHide)
		{
			n.SetActive(false);
		}
	}

	IEnumerator WaitCheckTarget()
	{
		yield return new WaitForSeconds(1.5f);
		GameManager.Instance.CheckLevelTarget();
	}
	void OnDrawGizmos()
	{
		if (IsKey)
		{
			Gizmos.DrawIcon(transform.position, "LevelTarget", false);
		}
	}
}

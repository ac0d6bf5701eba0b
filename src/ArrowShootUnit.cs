/*
 * Each frame casts a 30-unit ray along the object's local left, and when it hits a Character-layer
 * body it schedules Shoot half a second later, which fires every child ArrowUnit once.
 */
using UnityEngine;

public class ArrowShootUnit : MonoBehaviour
{
	[SerializeField]
	private float m_ShootSpeed = 10;
	private ArrowUnit[] m_Arrows;
	// Use this for initialization
	void Start()
	{
		m_Arrows = GetComponentsInChildren<ArrowUnit>();
	}
	private bool b_IsShoot;
	RaycastHit2D hit;
	// Update is called once per frame
	void Update()
	{
		if (b_IsShoot)
		{
			return;
		}
		hit = Physics2D.Raycast(transform.position, -transform.right, 30);
		if (hit.rigidbody != null && hit.rigidbody.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
			// Several frames can queue this Invoke before the first one runs, and the b_IsShoot
			// guard in Shoot lets only the first volley fire.
			Invoke("Shoot", 0.5f);
		}
	}

	[ContextMenu("Shoot")]
	void Shoot()
	{
		if (b_IsShoot)
		{
			return;
		}
		b_IsShoot = true;
		foreach (var n in m_Arrows)
		{
			n.Shoot(m_ShootSpeed);
		}
		Common.PlaySoundEffect("Common:arrow");
	}
}

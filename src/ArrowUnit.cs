/*
 * An arrow that waits with a kinematic body, no collider and no child DeadCollider until its
 * shooter calls Shoot, and then is pushed along its local left at a fixed speed each frame. On its
 * first collision it stops that push, gains gravity, moves to the OnlyDefault layer and turns its
 * DeadCollider off.
 */
using UnityEngine;

public class ArrowUnit : MonoBehaviour,ILaserDestroy
{
	private Rigidbody2D m_Rigidbody;
	private Collider2D m_Collider;
	private float m_Speed;
	private Transform m_DeadCollider;
	private bool b_IsShoot;
	[SerializeField]
	private bool m_DestroyByLaser;

	public bool DestroyByLaser
	{
		get { return m_DestroyByLaser; }
	}

	// Use this for initialization
	void Start()
	{
		m_Rigidbody = gameObject.GetComponent<Rigidbody2D>();
		m_Rigidbody.bodyType = RigidbodyType2D.Kinematic;
		m_Rigidbody.gravityScale = 0;
		m_DeadCollider = transform.Find("DeadCollider");
		m_DeadCollider.gameObject.SetActive(false);
		m_Collider = GetComponent<Collider2D>();
		m_Collider.enabled = false;
		// Disabling the component keeps Update from running until Shoot enables it again.
		enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (!b_IsShoot)
		{
			return;
		}
			// Velocity is set again every frame, so contacts never slow the arrow while it is in
			// flight.
			m_Rigidbody.velocity = -transform.right * m_Speed;
	}

	/// <summary>
	/// Start must have run first, because this method uses the rigidbody, collider and DeadCollider
	/// that Start stores.
	/// </summary>
	public void Shoot(float speed)
	{
		m_Rigidbody.bodyType = RigidbodyType2D.Dynamic;
		m_Speed = speed;
		m_Collider.enabled = true;
		m_DeadCollider.gameObject.SetActive(true);
		enabled = true;
		b_IsShoot = true;
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (!b_IsShoot)
		{
			return;
		}
		enabled = false;
		m_Rigidbody.gravityScale = 2;
		gameObject.layer = LayerMask.NameToLayer("OnlyDefault");
		m_DeadCollider.gameObject.SetActive(false);
	}
}

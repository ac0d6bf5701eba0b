/*
 * Stores the rigidbody velocity every physics step, so collision handlers can read the speed from
 * before the impact changed it.
 */
using UnityEngine;

public class DeadObjectSpeedUnit : MonoBehaviour, IVelocityBeforeCollision
{
	private Rigidbody2D m_Rigidbody;
	// Use this for initialization
	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody2D>();
	}
	public Vector2 VelocityBeforeCollision { get; private set; }
	void FixedUpdate()
	{
		VelocityBeforeCollision = m_Rigidbody.velocity;
	}
}

/*
 * Makes a bubble drift: about once a second it picks a new gravity scale between -0.05 and 0.05
 * and eases toward it, while its speed is clamped to maxSpeed, which eases back toward 1.
 */
using UnityEngine;

public class BubbleUnit : MonoBehaviour
{
	private Rigidbody2D m_Rigidbody;
	private float interval = 1;
	private float duration = 1;
	// Use this for initialization
	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody2D>();
	}
	private float targetScale;
	private float maxSpeed = 1;
	// Update is called once per frame
	void Update()
	{
		maxSpeed = Mathf.Lerp(maxSpeed, 1, Time.deltaTime);
		if (duration >= interval)
		{
			duration = 0;
			targetScale = Random.Range(-0.05f, 0.05f);
		}
		duration += Time.deltaTime;
		m_Rigidbody.gravityScale = Mathf.Lerp(m_Rigidbody.gravityScale, targetScale, Time.deltaTime);
		m_Rigidbody.velocity = Vector2.ClampMagnitude(m_Rigidbody.velocity, maxSpeed);
	}
}

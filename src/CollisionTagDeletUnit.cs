/*
 * Destroys its own object when it collides with, or enters the trigger of, anything whose tag is
 * listed in Tags. If DeletGameOver is set, it also reports the loss to GameManager and spawns that
 * tag's particle effect at its position, removing the effect after its main duration.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionTagDeletUnit : MonoBehaviour
{
	[System.Serializable]
	public class TagDelet
	{
		public string Tag;
		public string Effect;
	}
	public List<TagDelet> Tags = new List<TagDelet>();
	private Dictionary<string, string> Dic_Tag = new Dictionary<string, string>();
	public bool DeletGameOver;
	// Use this for initialization
	void Start()
	{
		// Dictionary.Add throws on a repeated key, so each Tag in the list must be unique.
		Tags.ForEach((x) =>
		{
			Dic_Tag.Add(x.Tag, x.Effect);
		});
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (!Dic_Tag.ContainsKey(collision.gameObject.tag))
		{
			return;
		}
		// Destroy takes effect at the end of the frame, so the code below still reads a valid
		// transform.
		Destroy(gameObject);
		if (DeletGameOver)
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.DestroyLevelTarget(100);
			}
			if (!string.IsNullOrEmpty(Dic_Tag[collision.gameObject.tag]))
			{
				var effect = Instantiate(Resources.Load<ParticleSystem>("Particles/" + Dic_Tag[collision.gameObject.tag]));
				effect.transform.position = transform.position;
				Destroy(effect.gameObject, effect.main.duration);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (!Dic_Tag.ContainsKey(collision.gameObject.tag))
		{
			return;
		}
		Destroy(gameObject);
		if (DeletGameOver)
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.DestroyLevelTarget(100);
			}
			if (!string.IsNullOrEmpty(Dic_Tag[collision.gameObject.tag]))
			{
				var effect = Instantiate(Resources.Load<ParticleSystem>("Particles/" + Dic_Tag[collision.gameObject.tag]));
				effect.transform.position = transform.position;
				Destroy(effect.gameObject, effect.main.duration);
			}
		}
	}
}

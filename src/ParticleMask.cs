/*
 * Clips particle systems inside a scrolling UI list to the nearest parent RectMask2D. It collects
 * the renderer materials of every child particle system, then writes the mask's world rectangle
 * into them once at start and again on each scroll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleMask : MonoBehaviour
{

	RectMask2D mask;
	List<Material> materials = new List<Material>();
	ScrollRect scroll;
	UnityAction<Vector2> onScroll;

	void Awake()
	{
		var particleSystems = GetComponentsInChildren<ParticleSystem>();
		foreach (var ps in particleSystems)
		{
			// Renderer.material gives each renderer its own material instance, so the clip values
			// do not change shared materials.
			materials.Add(ps.GetComponent<Renderer>().material);
		}
		mask = GetComponentInParent<RectMask2D>();
		scroll = GetComponentInParent<ScrollRect>();
		scroll.onValueChanged.AddListener(onScroll = e => {
			setClip();
		});
		setClip();
	}

	// The listener goes with the particles, so the scroll view stops clipping them once they are gone.
	void OnDestroy()
	{
		if (scroll != null)
		{
			scroll.onValueChanged.RemoveListener(onScroll);
		}
	}

	void setClip()
	{
		Vector3[] worldCorners = new Vector3[4];
		mask.GetComponent<RectTransform>().GetWorldCorners(worldCorners);
		// Corner 0 is bottom-left and corner 2 is top-right, so the vector holds minX, minY, maxX,
		// maxY.
		var clipRect = new Vector4(worldCorners[0].x, worldCorners[0].y, worldCorners[2].x, worldCorners[2].y);
		materials.ForEach(x => {
			x.SetVector("_ClipRect", clipRect);
			x.SetFloat("_UseClipRect", 1);
		});
	}
}

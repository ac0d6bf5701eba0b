/*
 * Serializable per-clip settings for a Spine timeline clip: which animation to play, whether it
 * loops, its mix duration, and three thresholds, each kept within 0 to 1.
 */
using UnityEngine;
using UnityEngine.Playables;
using Spine.Unity;

[System.Serializable]
public class SpineAnimationBehaviour : PlayableBehaviour {
	public AnimationReferenceAsset animationReference;
	public bool loop;
	public bool useBlendDuration = true;
	/// <summary>
	/// When false, the mixer ignores mixDuration and uses the default mix.
	/// </summary>
	public bool customDuration;
	public float mixDuration = 0.1f;
	[Range(0, 1f)]
	public float attachmentThreshold = 0.5f;
	[Range(0, 1f)]
	public float eventThreshold = 0.5f;
	[Range(0, 1f)]
	public float drawOrderThreshold = 0.5f;

	[SerializeField] private bool isInitialized = false;
}

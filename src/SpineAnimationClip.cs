/*
 * Timeline clip asset that holds a SpineAnimationBehaviour template and builds each playable from
 * it. It reports the referenced Spine animation's length as the clip duration.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Spine.Unity;

[System.Serializable]
public class SpineAnimationClip : PlayableAsset, ITimelineClipAsset {
	public SpineAnimationBehaviour template = new SpineAnimationBehaviour();

	public override double duration {
		// Returns 0 when no animation is referenced or the reference has no Animation.
		get {
			// Use animation clip length if valid.
			if (this.template.animationReference != null && this.template.animationReference.Animation != null)
				return this.template.animationReference.Animation.Duration;
			else
				return 0;
		}
	}

	/// <summary>
	/// Looping is offered only when the template's loop flag is set; blending, extrapolation,
	/// clip-in and speed are offered in every case.
	/// </summary>
	public ClipCaps clipCaps {
		get {
			return ClipCaps.Blending
				| (this.template.loop ? ClipCaps.Looping : ClipCaps.None)
				| ClipCaps.Extrapolation
				| ClipCaps.ClipIn | ClipCaps.SpeedMultiplier;
		}
	}

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
		return ScriptPlayable<SpineAnimationBehaviour>.Create(graph, template);
	}
}

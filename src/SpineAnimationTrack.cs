/*
 * Timeline track that binds to a SkeletonAnimation, holds SpineAnimationClip clips and builds a
 * SpineAnimationMixBehaviour mixer with one input per clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Spine.Unity;

[TrackClipType(typeof(SpineAnimationClip))]
[TrackBindingType(typeof(SkeletonAnimation))]
public class SpineAnimationTrack : TrackAsset {
	public int trackIndex = 0;

	public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) {
		var scriptPlayable = ScriptPlayable<SpineAnimationMixBehaviour>.Create (graph, inputCount);
		SpineAnimationMixBehaviour behaviour = scriptPlayable.GetBehaviour();
		// Copies the index so the mixer sets animations on this AnimationState track.
		behaviour.trackIndex = this.trackIndex;
		return scriptPlayable;
	}
}

/*
 * Timeline track of SpineAnimatorClip clips, bound to an Animator; its mixer is handed the
 * Animator that the owner's PlayableDirector binds to this track.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackClipType (typeof (SpineAnimatorClip))]
[TrackBindingType (typeof (Animator))]
public class SpineAnimatorTrack : TrackAsset {
    public override Playable CreateTrackMixer (PlayableGraph graph, GameObject go, int inputCount) {
        ScriptPlayable<SpineAnimatorMixBehaviour> scriptPlayable = ScriptPlayable<SpineAnimatorMixBehaviour>.Create (graph, inputCount);
        // Requires go to carry a PlayableDirector; the binding is null if the track is unbound or
        // bound to a non-Animator.
        Animator trackBind = go.GetComponent<PlayableDirector>().GetGenericBinding(this) as Animator;
        SpineAnimatorMixBehaviour spineMixPlayabe = scriptPlayable.GetBehaviour();
        spineMixPlayabe.m_TrackAnimator = trackBind;
        return scriptPlayable;
    }
}

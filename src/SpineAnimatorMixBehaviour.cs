/*
 * Mixer for animator-trigger tracks: when the graph starts, it gives each input clip's behaviour
 * the Animator bound to the track.
 */
using UnityEngine;
using UnityEngine.Playables;

public class SpineAnimatorMixBehaviour : PlayableBehaviour {
    public Animator m_TrackAnimator;

    override public void OnGraphStart(Playable playable) {
        // With no bound Animator, the clips keep a null target and skip their triggers.
        if(!m_TrackAnimator){
            return;
        }
        int count = playable.GetInputCount();
        for(int i=0; i<count; ++i){
            var scriptPlayable = (ScriptPlayable<SpineAnimatorBehaviour>)playable.GetInput(i);
            SpineAnimatorBehaviour behaviour = scriptPlayable.GetBehaviour();
            behaviour.targetAnimator = m_TrackAnimator;
        }
    }
}

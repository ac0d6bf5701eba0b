/*
 * When its clip starts playing, fires the named trigger on targetAnimator; with no Animator
 * assigned, it does nothing.
 */
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class SpineAnimatorBehaviour : PlayableBehaviour {
    [HideInInspector]
    public Animator targetAnimator;
    public string TriggerName;

    public override void OnBehaviourPlay(Playable playable, FrameData info) {
        if (targetAnimator == null)
            return;
		targetAnimator.SetTrigger(TriggerName);
    }
}

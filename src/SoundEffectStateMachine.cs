/*
 * On entering an Animator state, plays the sound key prefixed with "Common:"; a null or empty key
 * plays nothing.
 */
using UnityEngine;

public class SoundEffectStateMachine : StateMachineBehaviour {
    public string m_SoundKey;

    override public void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex ) {
		if(!string.IsNullOrEmpty(m_SoundKey)){
            Common.PlaySoundEffect( "Common:"+m_SoundKey );
        }
    }
}

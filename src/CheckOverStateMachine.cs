/*
 * Animator state behaviour that sets the "over" bool on every update of its state while the game
 * is over and won.
 */
using UnityEngine;

public class CheckOverStateMachine : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (GameManager.Instance == null)
			return;
        if (GameManager.Instance.IsGameOver && GameManager.Instance.IsWin)
        {
            animator.SetBool("over", true);
        }
    }
}

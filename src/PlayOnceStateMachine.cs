/*
 * Animator state behaviour that sets the float parameter named by keyName to 0 when its state
 * exits; entering does nothing.
 */
using UnityEngine;

public class PlayOnceStateMachine : StateMachineBehaviour
{
    public string keyName;
    //当状态机进入时调用的函数
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    //当状态机退出时调用的函数
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetFloat(keyName, 0);
    }
}

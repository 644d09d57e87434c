using UnityEngine;

/// <summary>
/// Sets Attack back to true when the state exits; clearing it in LecTriger or StuTriger starts the
/// attack.
/// </summary>
public class SetStand : StateMachineBehaviour
{
    Animator animator;
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Attack",true);
    }


}

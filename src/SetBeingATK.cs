using UnityEngine;

/// <summary>
/// Sets Hit back to true when the state exits, ready for the next Hit call.
/// </summary>
public class SetBeingATK : StateMachineBehaviour
{
    Animator animator;
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Hit",true);
    }


}

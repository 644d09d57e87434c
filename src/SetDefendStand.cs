using UnityEngine;

/// <summary>
/// Sets Defend back to true when the state exits, so the Defend call can play the animation again.
/// </summary>
public class SetDefendStand : StateMachineBehaviour
{
    Animator animator;
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Defend",true);
    }

}

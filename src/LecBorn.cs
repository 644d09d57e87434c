/*
 * An Animator state behaviour with no members, so it only inherits StateMachineBehaviour's default
 * callbacks.
 */
using UnityEngine;

public class LecBorn : StateMachineBehaviour
{
}

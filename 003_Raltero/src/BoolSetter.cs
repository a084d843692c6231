/*
 * On entering the animator state, sets the configured animator bool to the configured value.
 */
using UnityEngine;

public class BoolSetter : StateMachineBehaviour
{
	[SerializeField]
	private string Name;
	[SerializeField]
	private bool Value;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(Name, Value);
    }
}

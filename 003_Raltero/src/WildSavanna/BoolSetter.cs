/*
 * Sets the animator bool named in the inspector to the configured value each time the owning
 * animator state is entered.
 */
using UnityEngine;

namespace WildSavanna
{
    
    public class BoolSetter : StateMachineBehaviour
    {
        [SerializeField] private string Name;
        [SerializeField] private bool Value;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool(Name, Value);
        }
    }
}

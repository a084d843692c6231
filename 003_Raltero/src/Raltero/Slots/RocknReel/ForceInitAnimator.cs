/*
 * Rebinds the assigned Animator on every enable and evaluates it once at zero time.
 */
namespace Raltero.Slots.RocknReel
{
    using UnityEngine;

    public class ForceInitAnimator : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        private void OnEnable()
        {
            animator.Rebind();
            animator.Update(0f);
        }
    }
}

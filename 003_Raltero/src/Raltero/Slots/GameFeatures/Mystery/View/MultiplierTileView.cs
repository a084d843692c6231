/*
 * Write-only bridge from code to an Animator: setting Multiplier or Reveal writes the matching int
 * or bool parameter immediately.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Mystery.View
{
    public class MultiplierTileView : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        public int Multiplier
        {
            set
            {
                _animator.SetInteger("Multiplier", value);
            }
        }

        public bool Reveal
        {
            set
            {
                _animator.SetBool("BoolReveal", value);
            }
        }
    }
}

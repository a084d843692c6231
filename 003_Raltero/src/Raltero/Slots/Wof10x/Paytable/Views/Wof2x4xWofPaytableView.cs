/*
 * Opens and closes the paytable by setting one configured Animator bool parameter to true or
 * false.
 */
using UnityEngine;

namespace Raltero.Slots.Wof10x.Paytable.Views
{
    public class Wof2x4xWofPaytableView : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private string parameter;

        public void OpenPaytable()
        {
            animator.SetBool(parameter, true);
        }

        public void ClosePaytable()
        {
            animator.SetBool(parameter, false);
        }
    }
}

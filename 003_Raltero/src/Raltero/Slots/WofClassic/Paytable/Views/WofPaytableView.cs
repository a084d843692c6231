/*
 * Opens and closes the paytable by setting one configured animator bool parameter to true or
 * false.
 */
using UnityEngine;

namespace Raltero.Slots.WofClassic.Paytable.Views
{
    public class WofPaytableView : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private string parameter;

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

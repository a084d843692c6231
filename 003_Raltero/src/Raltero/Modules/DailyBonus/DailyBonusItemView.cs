/*
 * Mirrors an item state into an integer Animator parameter; the state is stored even when the
 * animator is inactive, in which case the parameter is left unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.DailyBonus
{
    public class DailyBonusItemView : MonoBehaviour
    {
        [SerializeField] private string _stateAnimatorParameter = "State";
        [SerializeField] private Animator _animator;
        private ItemState _state;
        
        public void ShowState(ItemState state)
        {
            _state = state;
            if (_animator.isActiveAndEnabled)
            {
                _animator.SetInteger(_stateAnimatorParameter, (int)state);
            }
        }
    }
}

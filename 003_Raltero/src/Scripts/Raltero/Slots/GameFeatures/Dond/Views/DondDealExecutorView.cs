/*
 * Button view for the deal choice. A mouse release over its collider calls Deal on the injected
 * controller, and the press animation triggers only when Deal returns true and an Animator is
 * assigned.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using UnityEngine;
using Zenject;

namespace Scripts.Raltero.Slots.GameFeatures.Dond.Views
{
    public class DondDealExecutorView : MonoBehaviour
    {
        [Inject] private DondMiniGameController _miniGameController;

        [SerializeField] private Animator _animator;
        
        public void Execute()
        {
            var dealWasSelected = _miniGameController.Deal();

            if (_animator && dealWasSelected)
            {
                _animator.SetTrigger("DealBttnPressed");
            }
        }

        void OnMouseUpAsButton()
        {
            Execute();
        }
    }
}

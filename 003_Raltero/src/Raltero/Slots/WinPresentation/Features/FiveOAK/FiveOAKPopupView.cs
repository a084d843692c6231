/*
 * Popup that starts its animation in Start and reports when it ends. It uses the serialized
 * Animator or one on the same object and subscribes to the exit of every FiveOakAnimationEvent
 * state behaviour. It then fires the Play_5oak trigger, and on such an exit raises OnComplete and
 * destroys itself. Without an Animator, nothing plays and OnComplete is never raised.
 */
using System;
using Raltero.Slots.Animation;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    public class FiveOAKPopupView : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        public event Action OnComplete;

        private void Start()
        {
            if (!_animator)
            {
                _animator = GetComponent<Animator>();
            }

            if (_animator)
            {
                var events = _animator.GetBehaviours<FiveOakAnimationEvent>();

                foreach (var mechanimAnimationEvent in events)
                {
                    mechanimAnimationEvent.OnStateExited += OnAnimationCompleted;
                }

                _animator.SetTrigger("Play_5oak");
            }
        }

        private void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // OnComplete needs a subscriber before the state exits. ShowFiveOAKTask adds one right
            // after instantiation. Listeners run before the object is destroyed.
            OnComplete();
            Destroy(gameObject);
        }

        public void Skip()
        {
            if(_animator)
            {
                _animator.SetTrigger("Skip");
            }
        }
    }
}

/*
 * Plays one win emphasis animation and reports its end. ShowWinEmphasis stores a callback and sets
 * the animator trigger. Start subscribes to every WinEmphasisCompleteMechanimEvent behaviour on
 * the animator. When one of their states exits, the view runs the callback and destroys its own
 * object. OnDestroy removes the subscriptions.
 */
using Raltero.Slots.WinPresentation.Features.WinEmphasis.Events;
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinEmphasis
{
    public class WinEmphasisView : MonoBehaviour
    {
        #region SerializeFields
        
        [SerializeField]
        private Animator _animator;

        #endregion

        #region Properties

        private Action _completeCallback;

        #endregion

        #region MonoBehaviour

        public void Start()
        {
            SubscribeToMechanimEvents();
        }

        #endregion

        #region Public

        public void ShowWinEmphasis(Action onComplete)
        {
            // The stored callback is the one that runs on state exit, so ShowWinEmphasis must be
            // called before the completing state exits.
            _completeCallback = onComplete;
            _animator.SetTrigger("TriggerWinEmphasis");
        }
        #endregion

        #region Private

        private void OnWinEmphasisCompletedMechanimEventExited(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _completeCallback();
            // Destroying the object triggers OnDestroy, which detaches the handlers from the
            // animator's behaviours.
            Destroy(gameObject);
        }

        private void SubscribeToMechanimEvents()
        {
            WinEmphasisCompleteMechanimEvent[] events = _animator.GetBehaviours<WinEmphasisCompleteMechanimEvent>();
            foreach (var e in events)
            {
                e.OnStateExited += OnWinEmphasisCompletedMechanimEventExited;
            }
        }

        private void UnsubscribeFromMechanimEvents()
        {
            WinEmphasisCompleteMechanimEvent[] events = _animator.GetBehaviours<WinEmphasisCompleteMechanimEvent>();
            foreach (var e in events)
            {
                e.OnStateExited -= OnWinEmphasisCompletedMechanimEventExited;
            }
        }

        private void OnDestroy()
        {
            UnsubscribeFromMechanimEvents();
        }
        #endregion
    }
}

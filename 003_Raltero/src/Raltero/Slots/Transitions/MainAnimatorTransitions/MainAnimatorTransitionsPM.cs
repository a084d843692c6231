/*
 * Presentation model that turns transition requests into events for a view and relays the view's
 * completion back to the requester. For the intro, bonus, and free-spins intro and outro, each
 * Trigger stores the caller's callback and raises its event; the matching Notify call later runs
 * that stored callback. Anticipation and idle only raise their event and take no callback.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    public class MainAnimatorTransitionsPM : IMainAnimatorTransitionsPM, IDisposable
    {
        public event Action GameIntroRequested;
        public event Action AnticipationRequested;
        public event Action BonusTriggered;
        public event Action FreeSpinsOutroTriggered;
        public event Action FreeSpinsIntroTriggered;
        public event Action IdleTriggered;

        /// <summary>
        /// Each slot keeps only the latest callback. A second Trigger before its Notify replaces
        /// the first, which is then never called.
        /// </summary>
        private Action _gameIntroCompleted;
        private Action _bonusCompleted;
        private Action _freeSpinsOutroCompleted;
        private Action _freeSpinsIntroCompleted;
        
        private Animator _animator;
        
        public void TriggerGameIntro(Action completed)
        {
            _gameIntroCompleted = completed;
            GameIntroRequested?.Invoke();
        }
        
        public void NotifyGameIntroCompleted()
        {
            // The callback is invoked without a null check, so TriggerGameIntro must have run
            // first or this call throws; the same holds for each Notify method.
            _gameIntroCompleted();
        }
        
        public void TriggerAnticipation()
        {
            AnticipationRequested?.Invoke();
        }

        public void TriggerFreeSpinsBonus(Action completed)
        {
            _bonusCompleted = completed;
            BonusTriggered?.Invoke();
        }

        public void NotifyBonusCompleted()
        {
            _bonusCompleted();
        }

        public void TriggerFreeSpinsOutro(Action completed)
        {
            _freeSpinsOutroCompleted = completed;
            FreeSpinsOutroTriggered?.Invoke();
        }

        public void NotifyFreeSpinsOutroCompleted()
        {
            _freeSpinsOutroCompleted();
        }

        public void TriggerFreeSpinsIntro(Action completed)
        {
            _freeSpinsIntroCompleted = completed;
            FreeSpinsIntroTriggered?.Invoke();
        }

        public void NotifyFreeSpinsIntroCompleted()
        {
            _freeSpinsIntroCompleted();
        }

        public void TriggerIdle()
        {
            IdleTriggered?.Invoke();
        }

        /// <summary>
        /// Only event subscribers are cleared; the stored completion callbacks stay.
        /// </summary>
        public void Dispose()
        {
            AnticipationRequested = null;
            BonusTriggered = null;
            FreeSpinsOutroTriggered = null;
            FreeSpinsIntroTriggered = null;
            IdleTriggered = null;
            GameIntroRequested = null;
        }
    }
}

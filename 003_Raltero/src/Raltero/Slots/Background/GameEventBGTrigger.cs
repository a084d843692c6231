/*
 * Drives a background Animator from the four background presentation events, mapping each event to
 * a cached Animator trigger. Zenject calls Initialize after injecting the model, which subscribes
 * the handlers. Start then fetches the Animator and sets the static trigger as the opening state.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Background
{
    public class GameEventBGTrigger : MonoBehaviour
    {
        /// <summary>
        /// Hashing the names once lets each SetTrigger call skip the string-to-id lookup.
        /// </summary>
        private static readonly int TRIGGER_STATIC = Animator.StringToHash("STATIC");
        private static readonly int TRIGGER_WIN = Animator.StringToHash("WIN");
        private static readonly int TRIGGER_RESPIN = Animator.StringToHash("RESPIN");
        private static readonly int TRIGGER_RESPINWIN = Animator.StringToHash("RESPINWIN");
        [Inject] private IBackgroundPM _backgroundPM;

        private Animator animator;
        /// <summary>
        /// Runs once injection is done; the handlers use animator, which is only assigned in Start.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            _backgroundPM.OnIdleEventTriggered += OnStaticEventTriggered;
            _backgroundPM.OnWinEventTriggered += OnWinEventTriggered;
            _backgroundPM.OnRespinEventTriggered += OnRespinEventTriggered;
            _backgroundPM.OnRespinWinEventTriggered += OnRespinWinEventTriggered;
        }

        public void Start()
        { 
            // Expects an Animator on this same GameObject.
            animator = GetComponent<Animator>();
            animator.SetTrigger(TRIGGER_STATIC);
        }

        private void OnStaticEventTriggered()
        {
            animator.SetTrigger(TRIGGER_STATIC);
        }

        private void OnWinEventTriggered()
        {
            animator.SetTrigger(TRIGGER_WIN);
        }

        private void OnRespinEventTriggered()
        {
            animator.SetTrigger(TRIGGER_RESPIN);
        }

        private void OnRespinWinEventTriggered()
        {
            animator.SetTrigger(TRIGGER_RESPINWIN);
        }
    }
}

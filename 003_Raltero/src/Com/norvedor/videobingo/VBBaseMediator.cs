/*
 * Base mediator that subscribes to the shared pause, resume, reset, reset-position and
 * interaction-toggle signals. Each signal goes to an empty overridable handler, so subclasses
 * override only the ones they need.
 */
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo {
    public class VBBaseMediator : Mediator 
    {
        [Inject]
        public PauseViewSignal pauseViewSignal { get; set; }

        [Inject]
        public ResumeViewSignal resumeViewSignal { get; set; }

        [Inject]
        public ResetViewSignal resetViewSignal { get; set; }

        [Inject]
        public ResetViewPositionSignal resetViewPositionSignal { get; set; }

        [Inject]
        public ToggleInteraction toggleInteractionSignal { get; set; }

        /// <summary>
        /// Subclasses decide when this runs. Each call must be matched by a Cleanup call; otherwise
        /// the signals keep calling this mediator.
        /// </summary>
        public override void OnInit()
        {
            pauseViewSignal.AddListener(OnPauseView);
            resumeViewSignal.AddListener(OnResumeView);
            resetViewSignal.AddListener(OnResetView);
            resetViewPositionSignal.AddListener(OnResetViewPosition);
            toggleInteractionSignal.AddListener(OnToggleInteraction);
        }

        protected virtual void OnPauseView() { }
        protected virtual void OnResumeView() { }
        protected virtual void OnResetView(ResetViewVO vo) { }
        protected virtual void OnResetViewPosition(ResetViewPositionVO vo) { }
        protected virtual void OnToggleInteraction(InteractionVO vo) { }

        /// <summary>
        /// Removes exactly the delegates that OnInit added, so both methods must name the same
        /// handler methods.
        /// </summary>
        public override void Cleanup()
        {
            pauseViewSignal.RemoveListener(OnPauseView);
            resumeViewSignal.RemoveListener(OnResumeView);
            resetViewSignal.RemoveListener(OnResetView);
            resetViewPositionSignal.RemoveListener(OnResetViewPosition);
            toggleInteractionSignal.RemoveListener(OnToggleInteraction);
        }
    }
}

/*
 * Lets a win-presentation skip abort whatever the flow machine's current state is running: it
 * subscribes to the model's skip event when injected and unsubscribes on Dispose.
 */
namespace Raltero.Slots.GameStates
{
    using System;
    using Raltero.Slots.WinSequence;
    using Raltero.Slots.WinSequence.Skip;
    using Zenject;

    public class WinPresentationSkipHandler : IDisposable
    {
        private GameFlowFSMWithoutEnum stateMachine;
        private IWinSequenceModel _winSequenceModel;

        [Inject]
        public void Init(GameFlowFSMWithoutEnum stateMachine, IWinSequenceModel winSequenceModel)
        {
            this.stateMachine = stateMachine;
            _winSequenceModel = winSequenceModel;
            _winSequenceModel.SkipEvent += OnSkipWinSequenceEvent;
        }

        private void OnSkipWinSequenceEvent(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // The skip behaviour passed in is ignored; every skip aborts both task sequences of
            // the current state.
            stateMachine.State.Abort();
        }

        public void Dispose()
        {
            stateMachine = null;
            _winSequenceModel.SkipEvent -= OnSkipWinSequenceEvent;
        }
    }
}

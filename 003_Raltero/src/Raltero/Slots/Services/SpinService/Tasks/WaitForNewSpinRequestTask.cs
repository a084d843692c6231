/*
 * Sequence task that completes on the next spin request. While it waits, the first bet change
 * clears the win amount, stops win-line looping and, if configured, clears the ways and game
 * toasters.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Keypad.Toasters;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("WaitForNewSpinRequest")]
    [SPKParameter("Clear on bet changed", typeof(bool), Index = 0)]
    [SPKParameter("Clear toaster", typeof(bool), Index = 1)]
    public class WaitForNewSpinRequestTask : AbstractTask
    {
        private SpinRequestedSignal _spinRequestedSignal;
        private IBetModel _betModel;
        private IWinBoxExecutor _winBoxExecutor;
        private IWinLinesAnimationLooper _winLinesAnimationLooper;
        private bool _clearOnBetChanged;

        private bool _clearToaster;
        private IWaysToasterExecutor _waysToasterExecutor;
        private IGameToasterExecutor _gameToasterExecutor;

        /// <summary>
        /// Defaults: clear on bet change, keep toasters.
        /// </summary>
        public WaitForNewSpinRequestTask(bool clearOnBetChanged = true, bool clearToaster = false)
        {
            _clearOnBetChanged = clearOnBetChanged;
            _clearToaster = clearToaster;
        }

        [Inject]
        public void Init(SpinRequestedSignal spinRequestedSignal, IBetModel betModel, IWinBoxExecutor winBoxExecutor,
            IWinLinesAnimationLooper winLinesAnimationLooper, [InjectOptional] IWaysToasterExecutor waysToasterExecutor = null,
            [InjectOptional] IGameToasterExecutor gameToasterExecutor = null)
        {
            _spinRequestedSignal = spinRequestedSignal;
            _betModel = betModel;
            _winBoxExecutor = winBoxExecutor;
            _winLinesAnimationLooper = winLinesAnimationLooper;
            _waysToasterExecutor = waysToasterExecutor;
            _gameToasterExecutor = gameToasterExecutor;
        }

        public override void Execute()
        {
            // Handlers attach at execution, so a spin request raised before Execute does not
            // complete the task.
            _spinRequestedSignal.Event += OnSpinRequested;
            if (_clearOnBetChanged)
            {
                _betModel.Updated += OnBetChanged;
            }
        }

        private void OnSpinRequested()
        {
            _spinRequestedSignal.Event -= OnSpinRequested;
            // Removing OnBetChanged is a no-op when clearing on bet change was off.
            _betModel.Updated -= OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            _winBoxExecutor.ClearWinAmount();
            _winLinesAnimationLooper.StopLooping();            
            // Each toaster is cleared only if its executor was injected, so a missing toaster
            // binding is skipped rather than dereferenced.
            if (_clearToaster) {
                if(_waysToasterExecutor != null) {
                    _waysToasterExecutor.ClearWaysToaster();
                }
                if(_gameToasterExecutor != null) {
                    _gameToasterExecutor.Clear();
                }
            }
            // Unsubscribing after the first change means later bet changes during the same wait do
            // nothing.
            _betModel.Updated -= OnBetChanged;
        }
    }
}

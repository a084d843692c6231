/*
 * Holds a sequence until a spin is requested. Execute subscribes to the spin signal and, when the
 * first flag is set, to bet updates. The first spin request removes both handlers, sets the
 * paylines animator bool to false and completes the task. A bet change before that clears the win
 * box, turns the toaster bool off and the paylines bool on, and stops the win-line loop.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.Wof3d.InformationPhase.Looper;

namespace Raltero.Slots.Wof3d.Services.SpinService.Tasks
{
    [SPKTask("Wof3dWaitForNewSpinRequest")]
    [SPKParameter("Clear on bet changed", typeof(bool), Index = 0)]
    [SPKParameter("Toaster parameter", typeof(string), Index = 1)]
    [SPKParameter("Pay lines parameter", typeof(string), Index = 2)]
    public class Wof3dWaitForNewStpinRequestTask : AbstractTask
    {
        private readonly SpinRequestedSignal _spinRequestedSignal;
        private readonly IBetModel _betModel;
        private readonly IWinBoxExecutor _winBoxExecutor;
        private readonly IMainAnimatorCustomParameterExecutor _mainAnimatorCustomParameterExecutor;
        private readonly IWof3dWinLinesAnimationLooper _winLinesAnimationLooper;

        private bool _clearOnBetChanged;
        private string _toasterParameter;
        private string _paylinesParameter;

        public Wof3dWaitForNewStpinRequestTask(bool clearOnBetChanged, string toasterParamenter, string paylinesParameter, 
            SpinRequestedSignal spinRequestedSignal, IBetModel betModel, IWinBoxExecutor winBoxExecutor,
            IMainAnimatorCustomParameterExecutor mainAnimatorCustomParameterExecutor,
            IWof3dWinLinesAnimationLooper winLinesAnimationLooper)
        {
            _clearOnBetChanged = clearOnBetChanged;
            _toasterParameter = toasterParamenter;
            _paylinesParameter = paylinesParameter;
            _spinRequestedSignal = spinRequestedSignal;
            _betModel = betModel;
            _winBoxExecutor = winBoxExecutor;
            _mainAnimatorCustomParameterExecutor = mainAnimatorCustomParameterExecutor;
            _winLinesAnimationLooper = winLinesAnimationLooper;
        }
        
        public override void Execute()
        {
            // Nothing else happens here, so the task stays pending until the spin signal fires.
            _spinRequestedSignal.Event += OnSpinRequested;
            if (_clearOnBetChanged)
            {
                _betModel.Updated += OnBetChanged;
            }
        }

        private void OnSpinRequested()
        {
            _spinRequestedSignal.Event -= OnSpinRequested;
            // Removed even when clearOnBetChanged was false or the bet handler already removed
            // itself. Removing a handler that is not attached leaves the delegate unchanged.
            _betModel.Updated -= OnBetChanged;
            // Runs after a bet change has set this bool to true, so the spin request switches it
            // back off.
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_paylinesParameter, false);
            Complete();
        }

        private void OnBetChanged()
        {
            _winBoxExecutor.ClearWinAmount();
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_toasterParameter, false);
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_paylinesParameter, true);
            _winLinesAnimationLooper.StopLooping();
            // The handler removes only itself, so the clearing runs at most once per Execute, and
            // later bet changes while still waiting do nothing.
            _betModel.Updated -= OnBetChanged;
        }
    }
}

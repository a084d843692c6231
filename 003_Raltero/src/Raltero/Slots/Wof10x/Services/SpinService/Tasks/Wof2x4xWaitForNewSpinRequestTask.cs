/*
 * Sequence task that keeps the sequence waiting until the player requests a spin. Execute only
 * subscribes to events; completion comes from the spin-requested signal. If bet clearing is
 * enabled, the first bet change before the spin resets the win presentation. That reset clears the
 * win box, turns off the dark overlay and toaster animator parameters, shows the configured
 * message and stops the win line loop.
 */
using UnityEngine;
using Raltero.Slots.Animation.SkeletonGraphics;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.Wof10x.CelebrationPhase;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Bets;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Raltero.Slots.Keypad.BaseGame.Win;

namespace Raltero.Slots.Wof10x.Services.SpinService.Tasks
{
    [SPKTask("Wof10xWaitForNewSpinRequest")]
    [SPKParameter("Clear on bet changed", typeof(bool), Index = 0)]
    [SPKParameter("Dark overlay parameter", typeof(string), Index = 1)]
    [SPKParameter("Toaster parameter", typeof(string), Index = 2)]
    [SPKParameter("Win box message display id", typeof(string), Index = 3)]
    [SPKParameter("Win box message display content", typeof(string), Index = 4)]
    public class Wof2x4xWaitForNewSpinRequestTask : AbstractTask
    {
        /// <summary>
        /// When false, bet changes are ignored and the previous win presentation stays on screen
        /// until the spin.
        /// </summary>
        private bool _clearOnBetChanged;
        private SpinRequestedSignal _spinRequestedSignal;
        private IBetModel _betModel;
        private IWinBoxExecutor _winBoxExecutor;
        private IMainAnimatorCustomParameterExecutor _mainAnimatorCustomParameterExecutor;
        private Wof2x4xIWinLineDetailsLooper _winLineDetailsLooper;
        private IMessageDisplayExecutor _messageDisplayExecutor;
        private string _darkOverlayParameter;
        private string _toasterParameter;
        private string _messageDisplayId;
        private string _messageDisplayContent;

        public Wof2x4xWaitForNewSpinRequestTask(
            bool clearOnBetChanged,
            string darkOverlayParameter,
            string toasterParamenter,
            string messageDisplayId,
            string messageDisplayContent,
            SpinRequestedSignal spinRequestedSignal,
            IBetModel betModel,
            IWinBoxExecutor winBoxExecutor,
            IMainAnimatorCustomParameterExecutor mainAnimatorCustomParameterExecutor,
            Wof2x4xIWinLineDetailsLooper winLineDetailsLooper,
            IMessageDisplayExecutor messageDisplayExecutor)
        {
            _clearOnBetChanged = clearOnBetChanged;
            _darkOverlayParameter = darkOverlayParameter;
            _toasterParameter = toasterParamenter;
            _messageDisplayId = messageDisplayId;
            _messageDisplayContent = messageDisplayContent;

            _spinRequestedSignal = spinRequestedSignal;
            _betModel = betModel;
            _winBoxExecutor = winBoxExecutor;
            _mainAnimatorCustomParameterExecutor = mainAnimatorCustomParameterExecutor;
            _winLineDetailsLooper = winLineDetailsLooper;
            _messageDisplayExecutor = messageDisplayExecutor;
        }

        /// <summary>
        /// Nothing completes here; the task stays pending until OnSpinRequested runs.
        /// </summary>
        public override void Execute()
        {
            _spinRequestedSignal.Event += OnSpinRequested;

            if (_clearOnBetChanged)
            {
                _betModel.Updated += OnBetChanged;
            }
        }

        private void OnSpinRequested()
        {
            // Both handlers are removed before Complete. Removing the bet handler is harmless if
            // it was never added or has already removed itself.
            _spinRequestedSignal.Event -= OnSpinRequested;
            _betModel.Updated -= OnBetChanged;
            Complete();
        }

        /// <summary>
        /// Runs at most once per Execute because it unsubscribes itself, and it does not complete
        /// the task, which still waits for the spin.
        /// </summary>
        private void OnBetChanged()
        {
            _winBoxExecutor.ClearWinAmount();
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_darkOverlayParameter, false);
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_toasterParameter, false);
            // Shows the configured idle content on the win box display in place of the previous
            // win message.
            _messageDisplayExecutor.Show(_messageDisplayContent, _messageDisplayId);
            _winLineDetailsLooper.StopLooping();
            _betModel.Updated -= OnBetChanged;
        }
    }
}

/*
 * Keeps a sequence waiting until the next spin request. If configured, the first bet change during
 * the wait clears the last win presentation. That means the win box amount, the dark overlay and
 * toaster animator bools, and the win line loop are all reset, and a configured message is shown.
 * The spin request ends the wait by removing both handlers and completing the task.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Bets;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.Tiles;
using Raltero.Slots.UXAnimation;
using Raltero.Slots.WofClassic.CelebrationPhase;
using UnityEngine;
using Raltero.Slots.GameStates.SerializableConfig;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.WofClassic.Reels.Conditions;

namespace Raltero.Slots.WofClassic.Services.SpinService.Tasks
{
    [SPKTask("WofClassicWaitForNewSpinRequest")]
    [SPKParameter("Clear on bet changed", typeof(bool), Index = 0)]
    [SPKParameter("Dark overlay parameter", typeof(string), Index = 1)]
    [SPKParameter("Toaster parameter", typeof(string), Index = 2)]
    [SPKParameter("Win box message display id", typeof(string), Index = 3)]
    [SPKParameter("Win box message display content", typeof(string), Index = 4)]
    public class WofClassicWaitForNewSpinRequestTask : AbstractTask
    {
        private SpinRequestedSignal                             _spinRequestedSignal;
        private IBetModel                                       _betModel;
        private IWinBoxExecutor                                 _winBoxExecutor;
        private IMainAnimatorCustomParameterExecutor            _mainAnimatorCustomParameterExecutor;
        private IWinLineDetailsLooper                           _winLineDetailsLooper;
        private IMessageDisplayExecutor                         _messageDisplayExecutor;
        /// <summary>
        /// When false, bet changes are never subscribed to, and the win presentation stays until
        /// the spin.
        /// </summary>
        private bool                                            _clearOnBetChanged;
        private string                                          _darkOverlayParameter;
        private string                                          _toasterParameter;
        /// <summary>
        /// Used as the second argument to Show, after the content.
        /// </summary>
        private string                                          _messageDisplayId;
        private string                                          _messageDisplayContent;

        public WofClassicWaitForNewSpinRequestTask(
            bool clearOnBetChanged, 
            string darkOverlayParameter, 
            string toasterParamenter, 
            string messageDisplayId,
            string messageDisplayContent,
            SpinRequestedSignal spinRequestedSignal, 
            IBetModel betModel, 
            IWinBoxExecutor winBoxExecutor, 
            IMainAnimatorCustomParameterExecutor mainAnimatorCustomParameterExecutor,
            IWinLineDetailsLooper winLineDetailsLooper,
            IMessageDisplayExecutor messageDisplayExecutor)
        {
            _clearOnBetChanged                      = clearOnBetChanged;
            _darkOverlayParameter                   = darkOverlayParameter;
            _toasterParameter                       = toasterParamenter;
            _messageDisplayId                       = messageDisplayId;
            _messageDisplayContent                  = messageDisplayContent;
            _spinRequestedSignal                    = spinRequestedSignal;
            _betModel                               = betModel;
            _winBoxExecutor                         = winBoxExecutor;
            _mainAnimatorCustomParameterExecutor    = mainAnimatorCustomParameterExecutor;
            _winLineDetailsLooper                   = winLineDetailsLooper;
            _messageDisplayExecutor                 = messageDisplayExecutor;
        }

        public override void Execute()
        {
            // The spin hook is always added. The bet hook is added only when clearing on bet
            // change is enabled.
            _spinRequestedSignal.Event += OnSpinRequested;
            if (_clearOnBetChanged)
            {
                _betModel.Updated += OnBetChanged;
            }
        }

        private void OnSpinRequested()
        {
            _spinRequestedSignal.Event -= OnSpinRequested;
            // Removing OnBetChanged is harmless when it was never added or was already removed by
            // OnBetChanged itself, since removing an absent handler from a standard C# event does
            // nothing.
            _betModel.Updated -= OnBetChanged;
            Complete();
        }

        /// <summary>
        /// Runs at most once per wait because it unsubscribes itself at the end. Later bet changes
        /// in the same wait leave the screen as it is, and the task keeps waiting for the spin.
        /// </summary>
        private void OnBetChanged()
        {
            _winBoxExecutor.ClearWinAmount();
            // Both animator bools are set false through the main animator, by the names given as
            // task parameters.
            _mainAnimatorCustomParameterExecutor.SetBoolParameter(_darkOverlayParameter, false);
            _mainAnimatorCustomParameterExecutor.SetBoolParameter( _toasterParameter, false );
            // The content comes first and the display id second, matching the Show signature.
            _messageDisplayExecutor.Show(_messageDisplayContent, _messageDisplayId);
            // Stops cycling through the win line details, so no stale lines reappear after the bet
            // has changed.
            _winLineDetailsLooper.StopLooping();
            _betModel.Updated -= OnBetChanged;
        }
    }
}

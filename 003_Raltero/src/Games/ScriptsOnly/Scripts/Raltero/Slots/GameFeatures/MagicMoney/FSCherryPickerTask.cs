/*
 * Sequence task that reads the awarded free-spin count from the current spin result and hands it
 * to the cherry picker presenter. The presenter reaches the view, and the view keeps the callback.
 * The task completes only when that callback runs, not when Execute returns.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MonteCarlo;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMCherryPickerTask")]
    public class FSCherryPickerTask:AbstractTask
    {
        private IFSCherryPickerPresenter _iFSCherryPickerPresenter;
        private ISpinDataProvider _spinDataProvider;
        
        [Inject]
        public void Init(IFSCherryPickerPresenter iFSCherryPickerPresenter, ISpinDataProvider spinDataProvider)
        {
            _iFSCherryPickerPresenter = iFSCherryPickerPresenter;
            _spinDataProvider = spinDataProvider;
        }
        public override void Execute()
        {
            // The "freespins" value goes through ToString and int.Parse, so a value that is not a
            // plain integer throws here before the picker opens.
            int noofFreeSpin = int.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["freespins"].ToString());
            _iFSCherryPickerPresenter.Start(noofFreeSpin,CompleteCherryPicking);
        }

        /// <summary>
        /// Passed as the callback so the sequence stays on this task until the picker reports
        /// completion.
        /// </summary>
        private void CompleteCherryPicking()
        {
            Complete();
        }
    }
}

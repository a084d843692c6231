/*
 * At the end of a jackpot sequence, returns the jackpot ticker view to idle and clears its won
 * flag, then completes; when no jackpot was won it just completes.
 */
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using UnityEngine;
using TMPro;
using System;

namespace Raltero.Slots.StarsAndSevens
{
    [SPKTask("SSResetJacpotWinTask")]
    public class ResetJacpotWinTask : AbstractTask
    {
        private SSJackpotTickerView _sSJackpotTickerView;

        [Inject]
        private void Init()
        {
           
        }

        public override void Execute()
        {
            // The ticker is found in the loaded scene on the first run and cached for later runs,
            // so one must exist by then.
            if (_sSJackpotTickerView == null)
            {
                _sSJackpotTickerView = UnityEngine.Object.FindObjectOfType<SSJackpotTickerView>();
            }
            if (_sSJackpotTickerView.isJackPotWon)
            {
                _sSJackpotTickerView.isJackPotWon = false;
                _sSJackpotTickerView.ReturnToIdle();
                _sSJackpotTickerView.StopToggle();
                _sSJackpotTickerView.ResetLightAnimation();
                
            }
            Complete();
    
        }
    }
}

/*
 * Debug hook that previews the free-spins outro popup with a typed-in win amount. ShowTier sets
 * the base bet to 1 and feeds the concrete FreeSpinsModel a spin result built from a null int
 * array. It then stores the parsed InputField text as runningTotalWin and creates and executes a
 * ShowUniversalFreeSpinsOutroPopupTask directly.
 */
using Raltero.Slots.GameFeatures.Freespins.OutroPopup;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;
using Raltero.Slots.Bets;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine.UI;

namespace Raltero.Slots.GameFeatures.Freespins.OutroPopup
{
    public class DebugUniversalFreeSpinsOutroPopup : MonoBehaviour
    {
        [Inject]
        public IInstantiator Instantiator;

        [Inject]
        public IFreeSpinsModel FreeSpinsModel;

        [Inject]
        public IBetModel BetModel;

        public InputField Text;
        public void ShowTier()
        {
            int bet = 1;
            
            BetModel.CurrentBaseBet = bet;

            // The cast below requires the injected model to be the concrete FreeSpinsModel,
            // otherwise it throws InvalidCastException.
            SpinResultVO spinResultVo = new SpinResultVO((int[])null);
            ((FreeSpinsModel)FreeSpinsModel).OnSpinResultReceived(spinResultVo);
            
            // long.Parse throws on empty or non-numeric text.
            FreeSpinsModel.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()] = long.Parse(Text.text);

            Instantiator.Instantiate<ShowUniversalFreeSpinsOutroPopupTask>().Execute();
        }
    }
}

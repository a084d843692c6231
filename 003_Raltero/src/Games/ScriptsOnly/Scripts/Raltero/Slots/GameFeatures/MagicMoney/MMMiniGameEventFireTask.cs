/*
 * Runs as a configurable sequence task that fires the respin minigame's begin or end event, chosen
 * by its isBegin parameter, and then completes.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.Framework.StateSwitchManager;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMMiniGameEventFireTask")]
    [SPKParameter("isBegin", typeof(bool), Index = 0)]
    public class MMMiniGameEventFireTask : AbstractTask
    {

        private bool _isBegin;
        private ISpinDataProvider _spinDataProvider;
        PublishMinigameEndedEvent _miniGameEnd;
        PublishMinigameBeginEvent _miniGameBegin;


        private IBetModel _betModel;

        /// <summary>
        /// isBegin is bound from the task's first configured parameter.
        /// </summary>
        [Inject]
        public void Init(bool isBegin, ISpinDataProvider spinDataProvider , PublishMinigameEndedEvent miniGameEnd , PublishMinigameBeginEvent miniGameBegin , IBetModel betModel)
        {
            _isBegin = isBegin;
            _spinDataProvider = spinDataProvider;
            _miniGameBegin = miniGameBegin;
            _miniGameEnd = miniGameEnd;
            _betModel = betModel;
        }

        public override void Execute()
        {
            if (_isBegin)
            {
                // The begin event carries the RESPIN label and a value of 0.
                _miniGameBegin?.Invoke("RESPIN", 0);
            }
            else
            {
                // The end event reports respinsTotalWin from the spin result together with the
                // current total bet. A non-integer value makes long.Parse throw before any event
                // fires.
                var val = long.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respinsTotalWin"].ToString());
                _miniGameEnd?.Invoke("RESPIN", val,_betModel.CurrentTotalBet);
            }
            Complete();
        }


    }
}

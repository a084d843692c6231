/*
 * During respins, credits the magic scatter view's accumulated prize to the token balance; in any
 * other game state the balance is left unchanged. Each Execute in the "RESPINS" state adds the
 * prize again, so running it twice in one round credits twice.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMUpdateBalanceTask")]
    public class MMUpdateBalanceTask : AbstractTask
    {
        private ISpinDataProvider _spinDataProvider;
        private IMMMagicScatterPresenter _iMMMagicScatterPresenter;
        private IBalanceModel _balanceModel;

        public MMUpdateBalanceTask(IMMMagicScatterPresenter iMMMagicScatterPresenter, ISpinDataProvider spinDataProvider,IBalanceModel balanceModel)
        {
            this._spinDataProvider = spinDataProvider;
            _iMMMagicScatterPresenter = iMMMagicScatterPresenter;
            _balanceModel = balanceModel;
        }

        public override void Execute()
        {
            if (_spinDataProvider.CurrentSpinResult.GameState == "RESPINS")
            {
                // Needs a "respinsTotalWin" entry that parses as a long, or the task throws before
                // crediting anything or completing.
                long respinsTotalWin = long.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respinsTotalWin"].ToString());
                _balanceModel.AddToBalance(_iMMMagicScatterPresenter.View.GetAccumulatedPrize(), BalanceType.token);
            }
            Complete();
        }
    }
}

/*
 * Shows a win amount in the win box and completes the task at once. The amount is the provider's
 * total win, plus the envelope payout and the wheel payout when the matching constructor flags are
 * set. The four services are injected fields, so they must be filled before Execute runs.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Zenject;

namespace Raltero.Slots.Wof3d.Keypad.BaseGame.Win
{
    [SPKTask("Wof3dShowTotalWinAmount")]
    [SPKParameter("Include envelope payout", typeof(bool), Index = 0)]
    [SPKParameter("Include wheel payout", typeof(bool), Index = 1)]
    public class Wof3dShowTotalWinAmountTask : AbstractTask
    {
        [Inject] private IWinBoxExecutor _winBoxExecutor;
        [Inject] private IWinDataProvider _winDataProvider;
        [Inject] private IEnvelopeModel _envelopeModel;
        [Inject] private IMoneyWheelModel _moneyWheelModel;

        private bool _includeEnvelope;
        private bool _includeWheel;

        public Wof3dShowTotalWinAmountTask(bool includeEnvelope, bool includeWheel)
        {
            _includeEnvelope = includeEnvelope;
            _includeWheel = includeWheel;
        }

        public override void Execute()
        {
            var total = _winDataProvider.TotalWin;
            
            // Each payout is added only when its flag is true. For example, a total of 100, an
            // envelope payout of 50 and a wheel payout of 200, with only the envelope flag set,
            // shows 150.
            total += _includeEnvelope ? _envelopeModel.Payout : 0;
            total += _includeWheel ? _moneyWheelModel.Payout : 0;
            
            _winBoxExecutor.ShowWinAmount(total);
            
            Complete();
        }
    }
}

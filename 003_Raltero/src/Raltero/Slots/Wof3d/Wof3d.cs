/*
 * Declares plain data holders for envelope and money wheel results, string keys for those two
 * features, and a task that starts the win tier presentation. The task gets its tier, delay and
 * services through its constructor. It hands its own Complete method to the presentation as the
 * callback, so the sequence moves on only once the presentation calls back.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinTiersSystem;
using Raltero.Slots.Wof3d.Features.Envelope.Model;

namespace Raltero.Slots.Wof3d
{
    public class EnvelopeResult
    {
        public int multiplier;
        public bool wildBonus;
    }

    public class MoneyWheel
    {
        public MoneyWheelResult result;
        /// <summary>
        /// Holds the wheel's payout next to the result, whose own prize field is a separate value.
        /// </summary>
        public long payout;
    }

    public class MoneyWheelResult
    {
        public int index;
        public long prize;
    }

    public class Wof3dValues
    {
        public static readonly string ENVELOPE = "envelope";
        public static readonly string MONEY_WHEEL = "moneyWheel";
    }
}

namespace Raltero.Slots.Wof3d.WinTiers.Tasks
{
	[SPKTask("Wof3dShowWinTierTask")]
    [SPKParameter("WinTier", typeof(WinTiersSystem.WinTiers), Index = 0)]
    [SPKParameter("OutroTimeDelay", typeof(float), Index = 1)]
    public class Wof3dShowWinTierTask : AbstractTask
    {
		private WinTiersSystem.WinTiers _tier;
		private float _outroTimeDelay;
		private IWinDataProvider _winDataProvider;
		private IWinTiersPresentation _winTiersPresentation;
		private IEnvelopeModel _envelopeModel;

		public Wof3dShowWinTierTask(WinTiersSystem.WinTiers tier, float outroTimeDelay, IWinTiersPresentation winTiersPresentation, 
			IWinDataProvider winDataProvider, IEnvelopeModel envelopeModel)
		{
			_tier = tier;
			_outroTimeDelay = outroTimeDelay;
			_winTiersPresentation = winTiersPresentation;
			_winDataProvider = winDataProvider;
			_envelopeModel = envelopeModel;
		}

		public override void Execute()
        {
			// Passes the envelope payout as the first amount and the total win plus the envelope
			// payout as the second. For example, a total win of 300 and an envelope payout of 100
			// pass 100 and 400.
			_winTiersPresentation.ShowWin(_tier, _envelopeModel.Payout, _winDataProvider.TotalWin + _envelopeModel.Payout, _outroTimeDelay, Complete);
        }
    }
}

/*
 * Copies the free-spins running total win into the win count-up model as its current amount, then
 * completes synchronously.
 */
namespace Raltero.Slots.WinPresentation.System.Tasks {

	using global::System;
	using Raltero.Slots.GameFeatures.Freespins;
	using Raltero.Slots.Sequences;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots.WinPresentation.Features.WinCountUp;
	using Zenject;

	public class ShowFreespinsTotalWinInNormalWinTask : AbstractTask {
        IWinCountUpModel winCountupModel;
		IFreeSpinsModel provider;

		[Inject]
		public void Init(IWinCountUpModel winCountupModel, IFreeSpinsModel provider) {
			this.winCountupModel = winCountupModel;
			this.provider = provider;
		}

		public override void Execute() {
			// The entry is keyed by the enum member's name. Convert.ToInt32 turns a null value
			// into 0.
			var freespinsTotalWin = Convert.ToInt32(provider.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()]);
			winCountupModel.CurrentCountUpWinAmount = freespinsTotalWin;
			Complete();
		}
	}
}

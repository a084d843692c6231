/*
 * Sequence condition registered as "HasBigWin" with logging off. It is met exactly when the
 * injected win data provider reports a big win.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.GameStates.SerializableConfig;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	[SPKCondition("HasBigWin", shouldLog: false)]
	public class HasBigWinCondition : ICondition
	{
		private IWinDataProvider dataProvider;

		[Inject]
		public HasBigWinCondition(IWinDataProvider dataProvider)
		{
			this.dataProvider = dataProvider;
		}

		public bool isMet()
		{
			return dataProvider.HasBigWin;
		}
	}
}

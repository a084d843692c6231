/*
 * Sequence condition registered as "WinLessThanOrEqualToOne" with logging off. It is met whenever
 * the injected WinOverBetIsGreaterThanOne condition is not, by wrapping it in a new Not on every
 * check.
 */
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.WinLines;
using Raltero.Slots.GameStates.SerializableConfig;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	[SPKCondition("WinLessThanOrEqualToOne", shouldLog: false)]
	public class WinLessThanOrEqualToOneCondition : ICondition
	{
		private WinOverBetIsGreaterThanOne condition;

		[Inject]
		public void Init(WinOverBetIsGreaterThanOne	condition)
		{
			this.condition = condition;
		}

		public bool isMet()
		{
			return new Not(condition).isMet();
		}
	}
}

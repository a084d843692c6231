/*
 * String constants for the Winners Rush status values that fetched data is compared against, as
 * NotificationPresenter does with Started. Being static readonly and not const, they cannot serve
 * as switch case labels.
 */
namespace Raltero.Modules.WinnersRush
{
	public static class WinnersRushStatus
	{
		public static readonly string StartPending = "START_PENDING";
		public static readonly string SendingRewards = "SENDING_REWARDS";
		public static readonly string TierEvaluationPending = "TIER_EVALUATION_PENDING";
		public static readonly string Completed = "COMPLETED";
		public static readonly string Started = "STARTED";
	}
}

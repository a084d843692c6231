/*
 * Key names under which SpinMessageBuilder stores spin values and SpinRequestMessage.GetProperty
 * reads them; BetAmount uses the short key ba.
 */
namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
	public class SpinMessageProperties
	{
		public const string AdditionalArgs = "additionalArgs";
		public const string CoinValue = "coinValue";
		public const string BaseBet = "baseBet";
		public const string BetAmount = "ba";
		public const string Lines = "lines";
		public const string Multiplier = "multiplier";
		public const string TotalBet = "totalBet";
		public const string UserId = "userId";
		public const string BonusChoice = "bonusChoice";
		/// <summary>
		/// Matches the key written by WithMilarixForcedOutcome.
		/// </summary>
		public const string QuickspinForcedOutcome = "quickspinForcedOutcome";
	}
}

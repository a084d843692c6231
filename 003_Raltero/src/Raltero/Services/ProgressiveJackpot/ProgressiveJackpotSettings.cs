/*
 * Jackpot settings for JSON serialization; the property initializers set each property to its
 * default unless the data or a caller overrides it. Those defaults are a poll frequency of 60 for
 * the Millionaire Machine, 30 for bingo and 10 for slots, a warning timeout of 90 and a stop
 * timeout of 180.
 */
using Seam.SDK.Utils.Json;

namespace Raltero.Services.ProgressiveJackpot
{
	[JsonSerialization]
	internal class ProgressiveJackpotSettings
	{
		private const int DefaultPollFrequencyBingo = 30;
		private const int DefaultPollFrequencySlots = 10;
		private const int DefaultPollFrequencyMillionaireMachine = 60;
		private const int DefaultTimeoutForWarning = 90;
		private const int DefaultTimeoutForStop = 180;

		public int MillionaireMachinePollFrequency { get; set; } = ProgressiveJackpotSettings.DefaultPollFrequencyMillionaireMachine;

		public int BingoPollFrequency { get; set; } = ProgressiveJackpotSettings.DefaultPollFrequencyBingo;

		public int SlotsPollFrequency { get; set; } = ProgressiveJackpotSettings.DefaultPollFrequencySlots;

		public int WarningTimeout { get; set; } = ProgressiveJackpotSettings.DefaultTimeoutForWarning;

		public int StopTimeout { get; set; } = ProgressiveJackpotSettings.DefaultTimeoutForStop;
	}
}

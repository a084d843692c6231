/*
 * A sequence task that starts the win-line loop. At Execute it reads the current win lines from
 * the win data provider and passes them to the looper in one call, together with every configured
 * display, audio and message option. The task then completes straight away. The looping keeps
 * running in the looper after the sequence moves on, until a stop task ends it.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;

namespace Buffalo
{
	/// <summary>
	/// The Description names the placeholders passed to string.Format for each line: {0} is the
	/// coin value formatted with Coins Format, {1} is the payline id and {2} is the ways count.
	/// Indices 0 to 8 follow the constructor's first nine parameters in order. Index 9 maps to
	/// winLineCoinFormat, which comes after the two service parameters in the signature.
	/// </summary>
	[SPKTask("ABSStartLoopingWinLinesAnimations", Description = "For the message format {0}=CoinsWon {1}=PaylineId {2}=Ways")]
	[SPKParameter("WithDarkOverlay", typeof(bool), Index = 0)]
	[SPKParameter("WithAudio", typeof(bool), Index = 1)]
	[SPKParameter("ShouldShowMessage", typeof(bool), Index = 2)]
	[SPKParameter("WithIconsOnMessage", typeof(bool), Index = 3)]
	[SPKParameter("MessageContainerId", typeof(string), Index = 4)]
	[SPKParameter("MessageFormat (eg. pays {0})", typeof(string), Index = 5)]
	[SPKParameter("Coins Format", typeof(CoinFormat), Index = 6)]
	[SPKParameter("HasSpecialMessageForWays", typeof(bool), Index = 7)]
	[SPKParameter("MessageFormatWithWays (eg. x {2} pays {0})", typeof(string), Index = 8)]
	[SPKParameter("Win Line Coins Format", typeof(CoinFormat), Index = 9)]
	public class ABSStartLoopingWinLinesAnimation : AbstractTask
	{
		private readonly WinDataProvider _winDataProvider;
		private readonly IWinLinesAnimationLooper _winLinesAnimationLooper;
		private readonly bool _withAudio;
		private readonly bool _withDarkOverlay;
		private readonly bool _shouldShowMessage;
		private readonly bool _withIconsOnMessage;
		private readonly bool _withSpecialMessageForWays;
		private readonly string _messageContainerId;
		private readonly CoinFormat _coinFormat;
		private readonly CoinFormat _winLineCoinFormat;
		private readonly string _messageFormat;
		private readonly string _waysMessageFormat;

		public ABSStartLoopingWinLinesAnimation(bool withDarkOverlay, 
			bool withAudio, bool shouldShowMessage, bool withIconsOnMessage, string messageContainerId, string messageFormat, 
			CoinFormat coinFormat,	bool withSpecialMessageForWays, string waysMessageFormat,
			WinDataProvider winDataProvider,
			IWinLinesAnimationLooper winLinesAnimationLooper, CoinFormat winLineCoinFormat)
		{
			_withAudio = withAudio;
			_winDataProvider = winDataProvider;
			_withIconsOnMessage = withIconsOnMessage;
			_withDarkOverlay = withDarkOverlay;
			_winLinesAnimationLooper = winLinesAnimationLooper;
			_shouldShowMessage = shouldShowMessage;
			_messageContainerId = messageContainerId;
			_messageFormat = messageFormat;
			_withSpecialMessageForWays = withSpecialMessageForWays;
			_waysMessageFormat = waysMessageFormat;
			_coinFormat = coinFormat;
			_winLineCoinFormat = winLineCoinFormat;
		}

		public override void Execute()
		{
			// The win lines are fetched here rather than in the constructor, so each execution
			// uses the wins that are current at that moment.
			_winLinesAnimationLooper.StartLooping(_winDataProvider.GetWinLines(), _withDarkOverlay, _withAudio, _shouldShowMessage, _withIconsOnMessage, _messageContainerId, _messageFormat, _coinFormat, _withSpecialMessageForWays, _waysMessageFormat, _winLineCoinFormat);
			Complete();
		}
	}
}

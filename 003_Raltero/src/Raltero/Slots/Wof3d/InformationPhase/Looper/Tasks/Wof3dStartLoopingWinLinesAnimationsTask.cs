/*
 * A sequence task that collects its configured parameters and the current win lines into one
 * details object and hands them to the win-line looper. The task does not complete when Execute
 * returns. The looper calls the task's Complete: at once when Loop is set or no lines match, and
 * otherwise after the last line has played or a skip is requested.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Wof3d.InformationPhase.Looper.Tasks
{
    /// <summary>
    /// The eighteen parameter attributes, indexes 0 to 17, are in the same order and have the same
    /// types as the first eighteen constructor parameters.
    /// </summary>
    [SPKTask("Wof3dStartLoopingWinLinesAnimations")]
    [SPKParameter("Symbol IDs", typeof(string), Index = 0)]
    [SPKParameter("With dark overlay", typeof(bool), Index = 1)]
    [SPKParameter("Money wheel symbol ID", typeof(string), Index = 2)]
    [SPKParameter("Show money wheel win on payline", typeof(bool), Index = 3)]
    [SPKParameter("Money wheel payline text", typeof(string), Index = 4)]
    [SPKParameter("Payline coin format", typeof(CoinFormat), Index = 5)]
    [SPKParameter("Include envelope payout", typeof(bool), Index = 6)]
    [SPKParameter("Show information messages", typeof(bool), Index = 7)]
    [SPKParameter("Message ID", typeof(string), Index = 8)]
    [SPKParameter("Default win message format", typeof(string), Index = 9)]
    [SPKParameter("Envelope win message format", typeof(string), Index = 10)]
    [SPKParameter("Money wheel win message format", typeof(string), Index = 11)]
    [SPKParameter("Message coin format", typeof(CoinFormat), Index = 12)]
    [SPKParameter("Loop", typeof(bool), Index = 13)]
    [SPKParameter("Default SFX ID", typeof(string), Index = 14)]
    [SPKParameter("Play custom SFX", typeof(bool), Index = 15)]
    [SPKParameter("Envelope payout time", typeof(float), Index = 16)]
    [SPKParameter("Symbol dimming parameter", typeof(string), Index = 17)]
    public class Wof3dStartLoopingWinLinesAnimationsTask : AbstractTask
    {
        /// <summary>
        /// The raw symbol list as configured; the looper splits it with SymbolCombinationParser and
        /// keeps only win lines whose SymbolID appears in the result.
        /// </summary>
        private readonly string _symbolIds;
        private readonly bool _withDarkOverlay;
        /// <summary>
        /// The win line with this symbol ID has its value replaced by the money wheel model's
        /// payout and gets its own message format.
        /// </summary>
        private readonly string _moneyWheelSymbolId;
        /// <summary>
        /// When false, the money wheel's payline shows _moneyWheelPaylineText instead of a coin
        /// value.
        /// </summary>
        private readonly bool _showMoneyWheelWinOnPayline;
        private readonly string _moneyWheelPaylineText;
        private readonly CoinFormat _paylineCoinFormat;
        /// <summary>
        /// Adds a separate envelope line when the envelope model has an envelope and no wild bonus.
        /// </summary>
        private readonly bool _includeEnvelopePayout;
        private readonly bool _showInformationMessages;
        private readonly string _messageId;
        /// <summary>
        /// Formatted with the coin value as {0} and the upper-cased payline ID as {1}. The envelope
        /// and money wheel formats get only the coin value.
        /// </summary>
        private readonly string _defaultWinMessageFormat;
        private readonly string _envelopeWinMessageFormat;
        private readonly string _moneyWheelWinMessageFormat;
        private readonly CoinFormat _messageCoinFormat;
        /// <summary>
        /// When true, the looper cycles through the lines without end and reports completion right
        /// away, so a later stop task must end the animation.
        /// </summary>
        private readonly bool _loop;
        private readonly string _defaultSfxId;
        /// <summary>
        /// A custom symbol clip plays only for lines with more than three win coordinates, and
        /// after one has played no further sound plays in that run.
        /// </summary>
        private readonly bool _playCustomsSfx;
        /// <summary>
        /// Seconds to wait on the envelope line before moving on; zero or less moves on at the next
        /// tick.
        /// </summary>
        private readonly float _envelopeTime;
        /// <summary>
        /// Passed to every dimming call; the looper dims all symbols and then undims the current
        /// line's symbols.
        /// </summary>
        private readonly string _symbolDimmingParameter;

        private readonly IWof3dWinLinesAnimationLooper _wof3DWinLinesAnimationLooper;
        private readonly IWinDataProvider _winDataProvider;

        public Wof3dStartLoopingWinLinesAnimationsTask(string symbolsId, bool withDarkOverlay,
            string moneyWheelSymbolId, bool showMoneyWheelWinOnPayline, string moneyWheelPaylineText,
            CoinFormat paylineCoinFormat, bool includeEnvelopePayout, bool showInformationMessages, string messageId,
            string defaultWinMessageFormat, string envelopeWinMessageFormat, string moneyWheelWinMessageFormat,
            CoinFormat messageCoinFormat, bool loop, string defaultSfxId, bool playCustomSfx, float envelopeTime,
            string symbolDimmingParameter, IWof3dWinLinesAnimationLooper wof3DWinLinesAnimationLooper,
            IWinDataProvider winDataProvider)
        {
            _symbolIds = symbolsId;
            _withDarkOverlay = withDarkOverlay;
            _moneyWheelSymbolId = moneyWheelSymbolId;
            _showMoneyWheelWinOnPayline = showMoneyWheelWinOnPayline;
            _moneyWheelPaylineText = moneyWheelPaylineText;
            _paylineCoinFormat = paylineCoinFormat;
            _includeEnvelopePayout = includeEnvelopePayout;
            _showInformationMessages = showInformationMessages;
            _messageId = messageId;
            _defaultWinMessageFormat = defaultWinMessageFormat;
            _envelopeWinMessageFormat = envelopeWinMessageFormat;
            _moneyWheelWinMessageFormat = moneyWheelWinMessageFormat;
            _messageCoinFormat = messageCoinFormat;
            _loop = loop;
            _defaultSfxId = defaultSfxId;
            _playCustomsSfx = playCustomSfx;
            _envelopeTime = envelopeTime;
            _symbolDimmingParameter = symbolDimmingParameter;
            _wof3DWinLinesAnimationLooper = wof3DWinLinesAnimationLooper;
            _winDataProvider = winDataProvider;
        }

        /// <summary>
        /// ToList copies the provider's lines into a new list. Complete is passed as the looper's
        /// completion callback instead of being called here.
        /// </summary>
        public override void Execute()
        {
            _wof3DWinLinesAnimationLooper.StartLooping(new Wof3dWinLinesDetailsVO(_winDataProvider.GetWinLines().ToList(),
                _symbolIds, _withDarkOverlay, _moneyWheelSymbolId, _showMoneyWheelWinOnPayline, _moneyWheelPaylineText,
                _paylineCoinFormat, _includeEnvelopePayout, _showInformationMessages, _messageId,
                _defaultWinMessageFormat, _envelopeWinMessageFormat, _moneyWheelWinMessageFormat, _messageCoinFormat,
                _loop, _defaultSfxId, _playCustomsSfx, _envelopeTime, _symbolDimmingParameter), Complete);
        }
    }
}

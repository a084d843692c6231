/*
 * Holds everything the looper needs for one run: the win lines plus the settings from the start
 * task. The properties are set once in the constructor and have private setters, so the object is
 * read-only from outside. The looper copies each value into its own fields in StartLooping and
 * builds its working list by filtering WinLines into a new list. The list passed in is stored as
 * the same reference, not copied, and the looper leaves it unchanged.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Wof3d.InformationPhase.Looper
{
    public class Wof3dWinLinesDetailsVO
    {
        public List<WinLineVO> WinLines { get; private set; }
        /// <summary>
        /// Still unparsed here; the looper splits it into individual symbol IDs.
        /// </summary>
        public string SymbolIds { get; private set; }
        public bool WithDarkOverlay { get; private set; }
        public string MoneyWheelSymbolId { get; private set; }
        public bool ShowMoneyWheelWinOnPayline { get; private set; }
        public string MoneyWheelPaylineText { get; private set; }
        public CoinFormat PaylineCoinFormat { get; private set; }
        public bool IncludeEnvelopePayout { get; private set; }
        public bool ShowInformationMessages { get; private set; }
        public string MessageId { get; private set; }
        public string DefaultWinMessageFormat { get; private set; }
        public string EnvelopeWinMessageFormat { get; private set; }
        public string MoneyWheelWinMessageFormat { get; private set; }
        public CoinFormat MessageCoinFormat { get; private set; }
        public bool Loop { get; private set; }
        public string DefaultSfxId { get; private set; }
        public bool PlayCustomSfx { get; private set; }
        /// <summary>
        /// Zero or less makes the looper move past the envelope line at the next tick instead of
        /// after a timer.
        /// </summary>
        public float EnvelopeTime { get; private set; }
        /// <summary>
        /// An identifier passed unchanged to every dimming call during the run.
        /// </summary>
        public string SymbolDimmingParameter { get; private set; }

        public Wof3dWinLinesDetailsVO(List<WinLineVO> winLines, string symbolIds, bool withDarkOverlay,
            string moneyWheelSymbolId, bool showMoneyWheelWinOnPayline, string moneyWheelPaylineText,
            CoinFormat paylineCoinFormat, bool includeEnvelopePayout, bool showInformationMessages,
            string messageId, string defaultWinMessageFormat, string envelopeWinMessageFormat,
            string moneyWheelWinMessageFormat, CoinFormat messageCoinFormat, bool loop, string defaultSfxId,
            bool playCustomSfx, float envelopeTime, string symbolDimmingParameter)
        {
            WinLines = winLines;
            SymbolIds = symbolIds;
            WithDarkOverlay = withDarkOverlay;
            MoneyWheelSymbolId = moneyWheelSymbolId;
            ShowMoneyWheelWinOnPayline = showMoneyWheelWinOnPayline;
            MoneyWheelPaylineText = moneyWheelPaylineText;
            PaylineCoinFormat = paylineCoinFormat;
            IncludeEnvelopePayout = includeEnvelopePayout;
            ShowInformationMessages = showInformationMessages;
            MessageId = messageId;
            DefaultWinMessageFormat = defaultWinMessageFormat;
            EnvelopeWinMessageFormat = envelopeWinMessageFormat;
            MoneyWheelWinMessageFormat = moneyWheelWinMessageFormat;
            MessageCoinFormat = messageCoinFormat;
            Loop = loop;
            DefaultSfxId = defaultSfxId;
            PlayCustomSfx = playCustomSfx;
            EnvelopeTime = envelopeTime;
            SymbolDimmingParameter = symbolDimmingParameter;
        }
    }
}

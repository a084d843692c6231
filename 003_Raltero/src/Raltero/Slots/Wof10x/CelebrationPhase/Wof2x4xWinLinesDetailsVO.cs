/*
 * Carries everything one win-line details run needs: the lines plus the message, formatting,
 * placeholder icon, loop and sound settings. Its setters are private, so the show task fills it
 * once through the constructor and the looper copies its values when it starts.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Wof10x.CelebrationPhase
{
    public class Wof2x4xWinLinesDetailsVO
    {
        /// <summary>
        /// The looper keeps a reference to this same list, not a copy of it.
        /// </summary>
        public List<WinLineVO> WinLines { get; private set; }
        public string MessageId { get; private set; }
        public string MessageFormat { get; private set; }
        public CoinFormat CoinFormat { get; private set; }
        public string AnyId { get; private set; }
        public bool Loop { get; private set; }
        public string SfxId { get; private set; }

        public Wof2x4xWinLinesDetailsVO(List<WinLineVO> winLines, string messageId, string messageFormat, CoinFormat coinFormat, string anyId, bool loop, string sfxId)
        {
            WinLines = winLines;
            MessageId = messageId;
            MessageFormat = messageFormat;
            CoinFormat = coinFormat;
            AnyId = anyId;
            Loop = loop;
            SfxId = sfxId;
        }
    }
}

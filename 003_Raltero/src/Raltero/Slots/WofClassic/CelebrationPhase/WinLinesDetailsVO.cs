/*
 * Bundles the win lines and display settings that one looper run needs. The setters are private,
 * so the values are fixed at construction. The list is held by reference, though, so its holder
 * can still change its contents.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;


namespace Raltero.Slots.WofClassic.CelebrationPhase
{
    public class WinLinesDetailsVO
    {
        public List<WinLineVO> WinLines { get; private set; }
        public string MessageId { get; private set; }
        public string MessageFormat { get; private set; }
        public CoinFormat CoinFormat { get; private set; }
        public string AnyId { get; private set; }
        public bool Loop { get; private set; }
        public string SfxId { get; private set; }

        public WinLinesDetailsVO(List<WinLineVO> winLines, string messageId, string messageFormat, CoinFormat coinFormat, string anyId, bool loop, string sfxId)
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

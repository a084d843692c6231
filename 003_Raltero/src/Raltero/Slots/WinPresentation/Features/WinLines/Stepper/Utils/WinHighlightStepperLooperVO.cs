/*
 * Immutable description of one step of the highlight loop. It holds the tiles to animate and how,
 * an optional status message, the background win line with its blink flag, and an optional win
 * line for the line indicator.
 */
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils
{
    public class WinHighlightStepperLooperVO
    {
        public Vector2[] WinCoords { get; private set; }
        public TileAnimation TileAnimation { get; private set; }
        public string MessageId { get; private set; }
        public string Message { get; private set; }
        public Data.BinaryWinlineVO BinaryWinline { get; private set; }
        public Data.BinaryWinlineVO BinaryWinlineForLineIndicator { get; private set; }
        public bool ShouldBlink { get; private set; }

        public WinHighlightStepperLooperVO(Vector2[] winCoords, TileAnimation tileAnimation,
            string messageId, string message, Data.BinaryWinlineVO binaryWinlineVo, bool shouldBlink, Data.BinaryWinlineVO binaryWinlineVoForLineIndicator)
        {
            WinCoords = winCoords;
            TileAnimation = tileAnimation;
            MessageId = messageId;
            Message = message;
            BinaryWinline = binaryWinlineVo;
            BinaryWinlineForLineIndicator = binaryWinlineVoForLineIndicator;
            ShouldBlink = shouldBlink;
        }

        /// <summary>
        /// Equality looks only at the background win line and the blink flag. Coordinates,
        /// animation, message and indicator line are ignored, so two entries that differ only in
        /// those compare equal.
        /// </summary>
        public override bool Equals(object other)
        {
            var otherVO = (WinHighlightStepperLooperVO) other;
            return Equals(BinaryWinline, otherVO.BinaryWinline) && ShouldBlink == otherVO.ShouldBlink;
        }

        /// <summary>
        /// A null indicator line means no line indicator is shown for this entry.
        /// </summary>
        public bool HasWinlinesLineIndicator()
        {
            return BinaryWinlineForLineIndicator != null;
        }
    }
}

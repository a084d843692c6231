/*
 * Fluent builder for WinHighlightStepperLooperVO. Each with method stores one value and returns
 * the same builder, and Build passes the values collected so far to the constructor. Values never
 * set stay at their defaults. An unset message id is null, which the looper treats as no message,
 * and an unset indicator line is null, which means no line indicator.
 */
using FrameLib;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils
{
    public class WinHighlightStepperLooperVOBuilder
    {
        private Vector2[] _winCoords;
        private TileAnimation _tileAnimation;
        private string _messageId;
        private string _message;
        private Data.BinaryWinlineVO _binaryWinlineVo;
        /// <summary>
        /// False unless withBlink is called, and the builder has no method that sets it back to
        /// false.
        /// </summary>
        private bool shouldBlink;
        private Data.BinaryWinlineVO _binaryWinlineVoForLineIndicator;

        public WinHighlightStepperLooperVOBuilder withWinCoords(Vector2[] winCoords)
        {
            _winCoords = winCoords;
            return this;
        }

        public WinHighlightStepperLooperVOBuilder withTileAnimation(TileAnimation tileAnimation)
        {
            _tileAnimation = tileAnimation;
            return this;
        }

        public WinHighlightStepperLooperVOBuilder withStatusBarMessage(string messageId, string message)
        {
            _messageId = messageId;
            _message = message;
            return this;
        }

        public WinHighlightStepperLooperVOBuilder withBinaryWinLines(Data.BinaryWinlineVO winlineVo)
        {
            _binaryWinlineVo = winlineVo;
            return this;
        }

        public WinHighlightStepperLooperVOBuilder withBlink()
        {
            shouldBlink = true;
            return this;
        }

        public WinHighlightStepperLooperVOBuilder withLineIndicators(Data.BinaryWinlineVO binaryWinlineVoForLineIndicators)
        {
            _binaryWinlineVoForLineIndicator = binaryWinlineVoForLineIndicators;
            return this;
        }

        /// <summary>
        /// Build does not reset the builder, so calling it again yields another entry with the same
        /// values.
        /// </summary>
        public WinHighlightStepperLooperVO Build()
        {
            return new WinHighlightStepperLooperVO(
                _winCoords,
                _tileAnimation,
                _messageId,
                _message,
                _binaryWinlineVo,
                shouldBlink,
                _binaryWinlineVoForLineIndicator);
        }
    }
}

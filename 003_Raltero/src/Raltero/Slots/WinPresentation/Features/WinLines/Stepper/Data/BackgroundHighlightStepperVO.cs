/*
 * Immutable request for a background highlight: the per-reel winline to show and whether it should
 * blink. Two requests are equal when their winlines are equal and their blink flags match.
 */
namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data
{
    public class BackgroundHighlightStepperVO
    {
        public BackgroundHighlightStepperVO(BinaryWinlineVO winlineVo, bool shouldBlink)
        {
            BinaryWinline = winlineVo;
            ShouldBlink = shouldBlink;
        }

        public BinaryWinlineVO BinaryWinline { get; private set; }
        public bool ShouldBlink { get; private set; }

        public override bool Equals(object other)
        { 
            // object.Equals first treats two null winlines as equal and otherwise calls
            // BinaryWinlineVO.Equals, which compares symbol and per-reel values.
            return global::System.Object.Equals(this.BinaryWinline, ((BackgroundHighlightStepperVO)other).BinaryWinline) && this.ShouldBlink == ((BackgroundHighlightStepperVO)other).ShouldBlink;
        }
    }
}

/*
 * Fluent builder for BackgroundHighlightStepperVO. Blink stays false unless withBlink is called,
 * and there is no way to switch it back. Values persist on the builder, so repeated Build calls
 * reuse them.
 */
namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data
{
    public class BackgroundHighlightStepperVOBuilder
    {
        private BinaryWinlineVO _winlineVo;
        private bool shouldBlink;

        public BackgroundHighlightStepperVOBuilder withWinLines(BinaryWinlineVO winlineVo)
        {
            _winlineVo = winlineVo;
            return this;
        }

        public BackgroundHighlightStepperVOBuilder withBlink()
        {
            shouldBlink = true;
            return this;
        }

        public BackgroundHighlightStepperVO Build()
        {
            return new BackgroundHighlightStepperVO(_winlineVo, shouldBlink);
        }
    }
}

/*
 * Lets spin logic set precog, anticipation and nudge on the stepper reels, with flags reporting
 * whether precog and anticipation are decided.
 */
namespace Raltero.Slots.Reels.Stepper {
    public interface IReelsContainerStepperExecutor {
        bool PrecogIsDecided { get; }
        bool AnticipationIsDecided { get; }

        void SetReelsPrecog(int precogValue, bool skippable = false);
        void SetReelsAnticipation(int anticipationValue, float anticipationType, bool skippable = false);
        void SetReelsNudge(float reelsNudge);

    }
}

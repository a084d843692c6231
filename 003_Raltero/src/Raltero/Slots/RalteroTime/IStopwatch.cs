/*
 * Returns an Alarm for a total time in seconds, and offers Destroy.
 */
namespace Raltero.Slots.RalteroTime {
    public interface IStopwatch {
        Alarm GetTimerFor(float totalTimeSeconds);

        void Destroy();
    }
}

/*
 * Holds one reel's spin timings, from speed-up through steady spinning to the stop. The two
 * Evaluate methods map a time to a curve value for speed-up and for stop.
 */
namespace Raltero.Slots.Reels.Data {
    public interface IReelSpinAnimationConfig {
        float SpeedUpSeconds {get;}
        float SpeedUpDelaySeconds {get;}
        float SlowDownSeconds {get;}
        float StopSeconds {get;}
        float SpinningTilesPerSecond {get;}
        float MinimumSpinSeconds {get;}
        float SlowDownTileOffset {get;}
        float StopDelaySeconds {get;}

        float SpeedUpEvaluate(float time);
        float StopEvaluate(float time);
    }
}

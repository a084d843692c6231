/*
 * Names the reel anticipation animation configs for the bonus round and its intro.
 */
namespace JackpotBoogie
{
    public enum ReelAnimationConfigs
    {
        ANTICIPATION_BONUS_ROUND_INTRO,
        ANTICIPATION_BONUS_ROUND
    }
}

/*
 * Names the respin start animation config, its one member.
 */
namespace JackpotBoogie
{
    public enum RespinAnimationConfig
    {
        RESPIN_START
    }
}

/*
 * String codes for card game events, read at run time.
 */
namespace Raltero.Modules.Games
{
    public static class CardGameEventCode
    {
        public static readonly string VPRound = "VPROUND";
        public static readonly string Speed = "SPEED";
    }
}

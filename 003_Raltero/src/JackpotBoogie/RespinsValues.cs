/*
 * Key names for respin values: respin counts, remaining respins, running total win, stack and
 * reel.
 */
using RALTERO.Game;

namespace JackpotBoogie
{
    public enum RespinsValues
    {
        respins, respinsRemaining, runningTotalWin, respinStack, reel
    }
}

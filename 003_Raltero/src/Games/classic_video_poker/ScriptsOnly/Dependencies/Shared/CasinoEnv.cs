/*
 * All is 0 and None is -1; the four members in between take 1 to 4 in order.
 */
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public enum CasinoEnv
    {
        All = 0,

        BalanceInGame,
        BalanceInGlobalHud,

        PaytableOrHelpInGame,
        PaytableOrHelpInGlobalHud,

        None = -1
    }
}

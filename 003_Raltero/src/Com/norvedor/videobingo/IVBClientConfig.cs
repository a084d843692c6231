/*
 * Client config that gives the game type string and the free-round bet amount.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface IVBClientConfig
    {
        string GetGameType();

        int GetFreeRoundBetAmount();
    }
}

/*
 * Reads a meta spin result: collectible counts by id, token balance, TLC completion and current
 * level.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
    public interface IMetaSpinResultVO
    {
        Dictionary<int, int> GetCollectibles();
        long GetTokenBalance();
        bool IsTLCCompleted();
        int GetCurrentLevel();
    }
}

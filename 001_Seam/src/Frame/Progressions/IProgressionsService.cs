/*
 * Declares a callback-based service that loads player progressions and progression maps, adds to
 * or overwrites progress for an id, and clears the rewards assigned to a named progression map.
 */
using System;

namespace Frame.Progressions
{
    public interface IProgressionsService
    {
        event Action ProgressionsLoaded;

        void LoadProgressions(Action OnComplete = null, Action OnError = null);
        void ContributeProgression(string id, long amount, Action OnComplete = null, Action OnError = null);
        void OverwriteProgression(string id, int level, long amount, bool check, bool unlockRewards, Action OnComplete = null, Action OnError = null);
        void LoadProgressionMaps(Action OnComplete = null, Action OnError = null);
        void DeassignAllRewards(string progressionMap);
    }
}

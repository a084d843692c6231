/*
 * Updates the remaining free spins, or the remaining and total together, with a count-up over a
 * float interval. Each update takes an AudioClip and an onComplete callback.
 */
namespace Raltero.Slots.Keypad.Freespins.Remaining {
    using System;
    using UnityEngine;

    public interface IRemainingFreeSpinsExecutor {
        void UpdateRemaingFreeSpinsWithCountup(float timeInterval, AudioClip countupAudioClip, Action onComplete);

        void UpdateRemaingAndTotalFSWithCountup(float timeInterval, AudioClip countupAudioClip, Action onComplete);
    }
}

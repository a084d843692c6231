/*
 * Plays big win audio: a tier clip with an optional transition and no-restart flag, the finale,
 * both coin showers, and the smaller tier count-up and closing clips.
 */
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public interface IBigWinSoundDriver
    {
        void PlayTier(AudioClip audioClip, bool playTransition, bool shouldNotRestartOnTier = false);
        void PlayFinale();
        void PlayCoinShowerSound();
        void PlayFGCoinShowerSound();
        void PlaySmallTierCountupSound(AudioClip smallerTierSound);
        void PlaySmallTierFinale(AudioClip smallerTierSoundTerm);
    }
}

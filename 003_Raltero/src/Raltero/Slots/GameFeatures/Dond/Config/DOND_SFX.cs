/*
 * Pairs an audio clip with its playback volume for editing in the Unity inspector.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Config
{
    [Serializable]
    public class DOND_SFX
    {
        [SerializeField] public AudioClip Audio;
        [SerializeField] public float Volume;
    }
}

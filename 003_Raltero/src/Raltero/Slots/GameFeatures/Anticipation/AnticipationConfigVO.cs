/*
 * Serializable bundle of anticipation settings. AnticipationMonoInstaller fills it from its
 * inspector fields and hands it to AnticipationInstaller, which turns its parts into container
 * bindings.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    [Serializable]
    public class AnticipationConfigVO
    {
        [SerializeField] [EnumSFX(typeof(AnticipationSFX))]
        public AudioClipMap sfx;

        [SerializeField] public List<AnticipationConfiguration> anticipationConfigurations;
        [SerializeField] public GameObject anticipationPrefab;
        /// <summary>
        /// The true default applies only to inspector-created instances; the constructor overwrites
        /// it with its argument.
        /// </summary>
        [SerializeField] public bool anticipationAudioClipLooped = true;
        
        public AnticipationConfigVO(AudioClipMap sfx, List<AnticipationConfiguration> anticipationConfigurations, bool anticipationAudioClipLooped, GameObject anticipationPrefab)
        {
            this.sfx = sfx;
            this.anticipationConfigurations = anticipationConfigurations;
            this.anticipationAudioClipLooped = anticipationAudioClipLooped;
            this.anticipationPrefab = anticipationPrefab;
        }
    }
}

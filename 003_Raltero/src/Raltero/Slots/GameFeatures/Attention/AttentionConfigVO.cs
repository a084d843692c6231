/*
 * Serializable carrier of the attention settings. AttentionMonoInstaller builds it from its
 * inspector fields and AttentionInstaller unpacks it into bindings.
 */
using System.Collections.Generic;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Attention
{
    [System.Serializable]
    public class AttentionConfigVO
    {
        [SerializeField] public string freeGameSymbolID;
        /// <summary>
        /// Passed by reference to AttentionAnimationModel, which sorts this same list in place.
        /// </summary>
        [SerializeField] public List<int> reels;
        [SerializeField] [EnumSFX(typeof(AttentionAudio))] public AudioClipMap attentionAudio;

        public AttentionConfigVO(string freeGameSymbolID, List<int> reels, AudioClipMap attentionAudio)
        {
            this.freeGameSymbolID = freeGameSymbolID;
            this.reels = reels;
            this.attentionAudio = attentionAudio;
        }
    }
}

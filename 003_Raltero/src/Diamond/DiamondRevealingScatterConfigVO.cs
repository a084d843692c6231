/*
 * Holds inspector-serialized settings for the Diamond revealing scatter: the symbol prefabs, a
 * particle background object, the reveal timing values, sound clips limited by EnumSFX to the
 * DiamondRevealingScatterSound set, and a coins object. The constructor only copies its five
 * arguments into the matching fields.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using UnityEngine;

namespace Diamond
{
    [Serializable]
    public class DiamondRevealingScatterConfigVO
    {

        [SerializeField]
        public List<Symbol> RevealingScatterGameObject;

        [SerializeField]
        public GameObject ParticleBackground;

        [SerializeField]
        public RevealingScatterVO RevealingScatterVO;

        [SerializeField, EnumSFX(typeof(DiamondRevealingScatterSound))]
        public AudioClipMap audioClips;

        [SerializeField]
        public GameObject Coins;

        public DiamondRevealingScatterConfigVO(List<Symbol> revealingScatterGameObject, GameObject particleBackground, RevealingScatterVO revealingScatterVo, AudioClipMap audioClips, GameObject coins)
        {
            RevealingScatterGameObject = revealingScatterGameObject;
            ParticleBackground = particleBackground;
            RevealingScatterVO = revealingScatterVo;
            this.audioClips = audioClips;
            Coins = coins;
        }
    }
}

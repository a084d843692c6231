/*
 * Serializable inspector form of the mystery settings: a comma-separated stackable symbol string,
 * two lists of reveal sounds, three prefabs with their pool sizes, and an AudioClipVolume entry
 * type that pairs a clip with a volume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Mystery.Config
{
    [Serializable]
    public class MysteryConfigVO
    {
        /// <summary>
        /// Expected as comma-separated symbol IDs with no spaces, the form MysteryConfig's
        /// constructor splits.
        /// </summary>
        [SerializeField] public string StackableSymbols;
        [SerializeField] public List<AudioClipVolume> RevealToWinSounds        = new List<AudioClipVolume>();
        [SerializeField] public List<AudioClipVolume> RevealToNoWinSounds      = new List<AudioClipVolume>();
        [SerializeField] public GameObject            BigMirrorPrefab;
        [SerializeField] public GameObject            SmallMirrorPrefab,
                                                      MultiplierPrefab;
        [SerializeField] public int                   BigMirrorPoolSize        = 1,
                                                      SmallMirrorPoolSize      = 15,
                                                      MultiplierPoolSize       = 6;
    }

    [Serializable]
    public class AudioClipVolume
    {
        public AudioClip AudioClip;
        /// <summary>
        /// Volume defaults to 1 for each new entry added in the inspector.
        /// </summary>
        public float     Volume = 1;
    }
}

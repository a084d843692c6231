/*
 * Serializable inspector settings for free spins transitions. They hold the intro, outro and
 * retrigger prefabs with their display times, music clips for the intro, outro and trigger, the
 * outro win tiers, the last-spin popup prefab, and a sound effect map keyed by FreeSpinsSFX.
 */
using System;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins
{
    [Serializable]
    public class FreeSpinsTransitionsConfigVO
    {
        public GameObject freeSpinsIntroPrefab;
        public AudioClip freeSpinsPopupIntroMusic;
        public float freeSpinsIntroTime;
        public GameObject FreeSpinsOutroPrefab;
        public AudioClip freeSpinsPopupOutroMusic;
        public float FreeSpinsOutroTime;
        public GameObject freeSpinsRetriggerPrefab;
        public float freeSpinsRetriggerTime;
        public AudioClip freeSpinsTriggeredMusic;
        [Tooltip("Specify the lower level of each range, if you want the first tier to happen only on 0, specify -1 on the first tier")]
        public FreeSpinsOutroTiersConfigVO FreeSpinsOutroTiersConfig;
        public GameObject LastFreeSpin;
        [EnumSFX(typeof(FreeSpinsSFX))]
        public AudioClipMap sfx;
    }
}

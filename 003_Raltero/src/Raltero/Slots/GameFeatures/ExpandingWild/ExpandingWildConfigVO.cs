/*
 * Serializable bundle that carries the expanding-wild audio map, view prefab and tuning values
 * from the scene installer into ExpandingWildNormalInstaller.
 */
using System;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    [Serializable]
    public class ExpandingWildConfigVO
    {
        

        /// <summary>
        /// EnumSFX ties the map's entries to ExpandingWildAudio; the normal installer reads them
        /// with GetValues&lt;ExpandingWildAudio&gt;.
        /// </summary>
        [SerializeField]
        [EnumSFX(typeof(ExpandingWildAudio))]
        public AudioClipMap audioClips;

        [SerializeField]
        public GameObject ExpandingWildPrefab;

        [SerializeField]
        public ExpandingWildVO expandingWildVO;

        public ExpandingWildConfigVO(AudioClipMap audioClips, GameObject expandingWildPrefab, ExpandingWildVO expandingWildVo)
        {
            this.audioClips = audioClips;
            ExpandingWildPrefab = expandingWildPrefab;
            expandingWildVO = expandingWildVo;
        }
    }
}

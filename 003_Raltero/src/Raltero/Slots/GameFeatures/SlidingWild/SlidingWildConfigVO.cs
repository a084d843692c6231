using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    /// <summary>
    /// Bundles the slide timing data and the sound map to hand to the normal installer.
    /// </summary>
    [System.Serializable]
    public class SlidingWildConfigVO
    {
        [SerializeField] public SlidingWildVO slidingWildVO;    // data values for the sliding wild, like delays and animation curve
        [SerializeField, EnumSFX(typeof(SlidingWildSFX))] public AudioClipMap audioClipMap; // sfx assignments.  needs to match the enum in SlidingWildSFX

        public SlidingWildConfigVO(SlidingWildVO slidingWildVo, AudioClipMap audioClipMap)
        {
            this.slidingWildVO = slidingWildVo;
            this.audioClipMap = audioClipMap;
        }
    }
}

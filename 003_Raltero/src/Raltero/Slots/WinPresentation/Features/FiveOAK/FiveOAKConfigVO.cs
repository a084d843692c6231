/*
 * Serializable settings for the five-of-a-kind presentation: a sound map tagged with FOAKSFX and
 * the popup prefab that ShowFiveOAKTask instantiates.
 */
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    [global::System.Serializable]
    public class FiveOAKConfigVO
    {
        [SerializeField]
        [EnumSFX(typeof(FOAKSFX))]
        public AudioClipMap sound;
        [SerializeField]
        public GameObject prefab;

        public FiveOAKConfigVO(AudioClipMap sound, GameObject prefab)
        {
            this.sound = sound;
            this.prefab = prefab;
        }
    }
}

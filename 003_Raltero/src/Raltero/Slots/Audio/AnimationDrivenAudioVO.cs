/*
 * A serialisable entry that pairs an Id with a clip and its configured volume, which defaults to
 * 1. It is listed in the configuration asset and looked up by Id in the controller.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    [Serializable]
    public class AnimationDrivenAudioVO
    {
        #region Public Fields

        public string Id;
        public AudioClip AudioClip;
        public float Volume = 1;

        #endregion Public Fields


        #region Public Methods

        public AnimationDrivenAudioVO()
        {
            Id = "";
            AudioClip = null;
            Volume = 1;
        }

        public AnimationDrivenAudioVO(AudioClip audioClip)
        {
            // The Id comes from the clip's name, so passing a null clip throws here.
            Id = audioClip.name;
            AudioClip = audioClip;
            Volume = 1;
        }

        #endregion Public Methods
    }
}

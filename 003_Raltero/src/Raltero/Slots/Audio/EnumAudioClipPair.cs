/*
 * A serialisable entry that stores an enum member by name together with a clip. AudioClipMap reads
 * it and skips entries that have no clip or that name no member of the requested enum.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    [Serializable]
    public class EnumAudioClipPair
    {
        #region SerializeFields

        [SerializeField]
        private AudioClip audioClip;

        [SerializeField]
        private string enumValue;

        #endregion SerializeFields


        #region Public Properties

        public AudioClip AudioClip => audioClip;

        public string EnumValue => enumValue;

        public bool HasAudioClip => audioClip != null;

        #endregion Public Properties


        #region Public Methods

        public EnumAudioClipPair(string enumValue, AudioClip audioClip)
        {
            this.enumValue = enumValue;
            this.audioClip = audioClip;
        }

        #endregion Public Methods
    }
}

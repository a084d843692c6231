/*
 * A serializable config entry that ties a win ID to a priority number and to one base and one
 * bonus AudioClip. Unity fills the private serialized fields from the inspector, and the
 * properties expose them read-only.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation
{

    [Serializable]
    public class WinAudioId
    {
        public string Id => id;
        /// <summary>
        /// Used by WinAudioController as the priority key; WinAudioTask plays the clip with the
        /// highest value.
        /// </summary>
        public int AudioId => audioID;
        public AudioClip BaseAudioClip => baseAudioClip;
        public AudioClip BonusAudioClip => bonusAudioClip;

        public WinAudioId(string id, AudioClip baseAudioClip, AudioClip bonusAudioClip, int audioID)
        {
            this.id = id;
            this.baseAudioClip = baseAudioClip;
            this.bonusAudioClip = bonusAudioClip;
            this.audioID = audioID;
        }

        [SerializeField]
        private string id = null;

        [SerializeField]
        private AudioClip baseAudioClip = null;

        [SerializeField]
        private AudioClip bonusAudioClip = null;

        [SerializeField]
        private int audioID = 0;
    }
}

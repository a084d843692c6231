using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features
{
    /// <summary>
    /// The count-up sound for wins from WinRangeStart up to the next range's start.
    /// </summary>
    [Serializable]
    public class WinCountUpRangeSoundVO
    {
        [SerializeField]
        private long winRangeStart;
        [SerializeField]
        private AudioClip audioClip;
        [SerializeField]
        private bool isLoop;

        public long WinRangeStart => winRangeStart;

        public AudioClip AudioClip => audioClip;

        public bool IsLoop => isLoop;
    }
}

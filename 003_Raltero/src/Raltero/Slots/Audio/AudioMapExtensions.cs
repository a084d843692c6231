using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Audio
{
    /// <summary>
    /// AudioMapUtils.InstallAudio read from either side: the container or the enum-to-clip pairs.
    /// </summary>
    public static class AudioMapExtensions
    {
        public static void InstallAudio(this DiContainer container, KeyValuePair<Enum, AudioClip>[] pairs)
        {
            AudioMapUtils.InstallAudio(container, pairs);
        }

        public static void InstallAudio(this KeyValuePair<Enum, AudioClip>[] pairs, DiContainer container)
        {
            AudioMapUtils.InstallAudio(container, pairs);
        }
    }
}

/*
 * Binds the given enum-keyed clip pairs into the container as an AudioSet, whose constructor
 * converts each key to its name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Audio
{
    public class AudioMapUtils
    {
        #region Public Methods

        public static void InstallAudio(DiContainer container, KeyValuePair<Enum, AudioClip>[] pairs)
        {
            container.BindInstance(new AudioSet(pairs));
        }

        #endregion Public Methods
    }
}

using System;
using System.Collections.Generic;
using Raltero.Slots.Logging;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    /// <summary>
    /// Implementation of the IAudioClipModel for use with the Zenject dependency injection
    /// container.
    /// 
    /// This class serves as the main data store for AudioClips.  You can register and retrieve
    /// AudioClips with unique IDs.
    /// </summary>
    public class AudioClipModel : IAudioClipModel, IDisposable
    {
        // constants
        public static AudioClip EMPTY_CLIP = AudioClip.Create("Empty", 1, 1, 1000, false);

        /// <summary>
        /// Keyed by string id; registering an id that already exists overwrites its clip.
        /// </summary>
        private Dictionary<string, AudioClip> RegisteredAudioClips = new Dictionary<string, AudioClip>();
        /// <summary>
        /// Never filled here; Dispose only clears it.
        /// </summary>
        private Dictionary<string, AudioClip[]> RegisteredAudioSets;

        #region IAudioClipManager implementation

        /// <summary>
        /// OBSOLETE! Please use the overload which supports string IDs.
        /// 
        /// Gets a registered AudioClip.
        /// </summary>
        /// <param name="soundId">Sound identifier.</param>
        [Obsolete("Using ENUMs to access AudioClips is obsolete. Please use the overload which accepts a string instead.")]
        public AudioClip GetAudioClip(Enum soundId)
        {
            return GetAudioClip(soundId.ToString());
        }

        /// <summary>
        /// Gets a registered AudioClip.
        /// </summary>
        /// <param name="soundId">Sound identifier.</param>
        public AudioClip GetAudioClip(string soundId)
        {
            // A missing id logs a warning and falls back to the one-sample silent clip, so callers
            // never get null.
            if (RegisteredAudioClips.ContainsKey(soundId))
            {
                return RegisteredAudioClips[soundId];
            }
            else
            {
                Log.WARNING("No sound registered for ID {0}", soundId);
            }

            return EMPTY_CLIP;
        }

        /// <summary>
        /// OBSOLETE! Please use the overload which supports string IDs.
        /// 
        /// Registers an AudioClip.
        /// </summary>
        /// <param name="soundId">Sound identifier.</param>
        /// <param name="audioClip">Audio clip.</param>
        [Obsolete("Using ENUMs to register AudioClips is obsolete. Please use the overload which accepts a string instead.")]
        public void RegisterAudioClip(Enum soundId, AudioClip audioClip)
        {
            RegisteredAudioClips[soundId.ToString()] = audioClip;
        }

        /// <summary>
        /// Registers an AudioClip.
        /// </summary>
        /// <param name="soundId">Sound identifier.</param>
        /// <param name="audioClip">Audio clip.</param>
        public void RegisterAudioClip(string soundId, AudioClip audioClip)
        {
            RegisteredAudioClips[soundId] = audioClip;
        }
        
        public void RegisterPair(KeyValuePair<string, AudioClip>[] pairs)
        {
            foreach (var pair in pairs)
            {
                RegisterAudioClip(pair.Key, pair.Value);
            }
        }

        #endregion


        /// <summary>
        /// Ensure to clear out the containers as much as possible before they get GC'd
        /// </summary>
        public void Dispose()
        {
            RegisteredAudioClips.Clear();
            RegisteredAudioClips = null;

            if (RegisteredAudioSets != null)
            {
                RegisteredAudioSets.Clear();
            }
            RegisteredAudioSets = null;
        }
    }
}

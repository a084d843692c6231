/*
 * Serializable bundle of reel sound clips and animation config lists, reshaped on demand into the
 * forms installers consume. The map property merges enum-keyed and string-keyed config pairs into
 * one dictionary. The sound properties pair each clip list with the values of a sound enum.
 */
using Raltero.Slots.Reels.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Reels.Installers
{
    /// <summary>
    /// Sound and animation configurations can be found on this object.
    /// </summary>
    [Serializable]
    public class ReelsInstallerConfigVO
    {
        [SerializeField]
        public List<AudioClip> SpinSound;

        [SerializeField]
        public List<AudioClip> StopSound;

        [SerializeField]
        public List<AudioClip> FreespinSound;

        [SerializeField]
        public List<ReelAnimationConfigKeyPair> animationConfig;

        [SerializeField]
        public List<StringConfigKeyPair> additionalAnimationConfigs;

        public Dictionary<string, List<ReelSpinAnimationConfigVO>> animationConfigMap
        {
            get
            {
                // A new dictionary is built on every read, so changes made to a returned map are
                // not kept. Add throws if a key repeats, including when a string key equals an
                // enum name produced by pair.key.ToString().
                Dictionary<string, List<ReelSpinAnimationConfigVO>> map = new Dictionary<string, List<ReelSpinAnimationConfigVO>>(animationConfig.Count + additionalAnimationConfigs.Count);

                foreach (ReelAnimationConfigKeyPair pair in animationConfig)
                {
                    map.Add(pair.key.ToString(), pair.values);
                }

                foreach (StringConfigKeyPair pair in additionalAnimationConfigs)
                {
                    map.Add(pair.key, pair.values);
                }

                return map;
            }
        }

        public KeyValuePair<Enum, AudioClip>[] SpinSoundMap
        {
            get { return GetEnumMap<ReelSFXSpin>(SpinSound); }
        }

        public KeyValuePair<Enum, AudioClip>[] StopSoundMap
        {
            get { return GetEnumMap<ReelSFXStop>(StopSound); }
        }

        public KeyValuePair<Enum, AudioClip>[] FreespinSoundMap
        {
            get { return GetEnumMap<FSReelSFXSpin>(FreespinSound); }
        }

        /// <summary>
        /// Pairs clips with enum values by position, in the order Enum.GetValues returns them: the
        /// first clip maps to the first value, and so on. More clips than enum values throws
        /// ArgumentOutOfRangeException, while fewer clips leave the later values without one.
        /// </summary>
        private KeyValuePair<Enum, AudioClip>[] GetEnumMap<T>(List<AudioClip> list) where T : struct, IConvertible
        {
            var returnValue = new KeyValuePair<Enum, AudioClip>[list.Count];
            var enumValuesList = Enum.GetValues(typeof(T)).Cast<T>().ToList();
            for (var i = 0; i < list.Count; i++)
            {
                // Parsing the value's name gives it back as a boxed Enum of type T, which the key
                // type needs.
                returnValue[i] = new KeyValuePair<Enum, AudioClip>((Enum)Enum.Parse(typeof(T), enumValuesList[i].ToString()), list[i]);
            }
            return returnValue;
        }
    }
}

/*
 * Carries clip pairs keyed by string names, the form AudioRegistration passes to the clip model.
 * The enum constructor converts each key with ToString.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    public class AudioSet
    {
        public readonly KeyValuePair<string, AudioClip>[] pairs;

        public AudioSet(KeyValuePair<Enum, AudioClip>[] pairs)
        {
            var validPairs = new List<KeyValuePair<string, AudioClip>>();
            
            foreach (var pair in pairs)
            {
                validPairs.Add(new KeyValuePair<string, AudioClip>(pair.Key.ToString(), pair.Value));
            }

            this.pairs = validPairs.ToArray();
        }
        
        public AudioSet(KeyValuePair<string, AudioClip>[] pairs)
        {
            // The given array is stored as a reference, not copied.
            this.pairs = pairs;
        }
    }
}

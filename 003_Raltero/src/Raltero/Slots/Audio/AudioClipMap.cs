/*
 * A serialisable list of enum-name and clip pairs, turned into enum-keyed pairs for a chosen enum
 * type when it is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Audio
{
    [Serializable]
    public class AudioClipMap : IAudioClipMap
    {
        [SerializeField]
        private List<EnumAudioClipPair> innerList = new List<EnumAudioClipPair>();

        public KeyValuePair<Enum, AudioClip>[] GetValues<T>() where T : struct, IConvertible
        {
            // The struct and IConvertible constraint still allows non-enum types such as int, so
            // this check rejects them.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var output = new List<KeyValuePair<Enum, AudioClip>>();
            for (var i = 0; i < innerList.Count; i++)
            {
                // Entries with no clip, or whose stored name is not a member of T, are skipped.
                // Enum.IsDefined with a string is case-sensitive.
                if (!innerList[i].HasAudioClip || !Enum.IsDefined(typeof(T), innerList[i].EnumValue))
                {
                    continue;
                }

                // Example: if T has a member named Spin, the stored string "Spin" becomes that
                // member, boxed as Enum.
                var enumKey = (Enum) Enum.Parse(typeof(T), innerList[i].EnumValue);
                output.Add(new KeyValuePair<Enum, AudioClip>(enumKey, innerList[i].AudioClip));
            }

            return output.ToArray();
        }
    }
}

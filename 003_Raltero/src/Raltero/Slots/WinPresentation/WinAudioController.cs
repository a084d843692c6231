/*
 * Holds two lookups from win ID to an (AudioId, AudioClip) pair, one for base play and one for
 * bonus play. Both are built once from the injected WinAudioId list. GetWinAudio returns one of
 * them by reference, so callers read the live dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation
{
    public class WinAudioController
    {
        public WinAudioController(List<WinAudioId> winAudioList)
        {
            // Field initializers run before this body, so both dictionaries already exist.
            // Dictionary.Add throws if two entries share an Id.
            winAudioList.ForEach((element) => baseAudioDictionary.Add(element.Id, new KeyValuePair<int, AudioClip>(element.AudioId, element.BaseAudioClip)));
            // Both dictionaries share the same keys and priorities and differ only in the clip
            // taken from each entry.
            winAudioList.ForEach((element) => bonusAudioDictionary.Add(element.Id, new KeyValuePair<int, AudioClip>(element.AudioId, element.BonusAudioClip)));
        }

        private Dictionary<string, KeyValuePair<int, AudioClip>> baseAudioDictionary = new Dictionary<string, KeyValuePair<int, AudioClip>>();
        private Dictionary<string, KeyValuePair<int, AudioClip>> bonusAudioDictionary = new Dictionary<string, KeyValuePair<int, AudioClip>>();

        public Dictionary<string, KeyValuePair<int, AudioClip>> GetWinAudio(bool baseAudio = true)
        {
            // Passing false selects the bonus audio; the default true selects base audio.
            if (!baseAudio) return bonusAudioDictionary;
            return baseAudioDictionary;
        }
    }
}

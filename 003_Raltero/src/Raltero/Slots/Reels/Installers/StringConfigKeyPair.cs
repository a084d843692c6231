/*
 * Serializable pairing of a free text key with a list of spin animation configs, letting extra
 * animation setups sit beside the ReelAnimationConfig entries in the installer config's map.
 */
using Raltero.Slots.Reels.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Reels.Installers
{
    [Serializable]
    public class StringConfigKeyPair
    {
        [SerializeField]
        public string key;

        [SerializeField]
        public List<ReelSpinAnimationConfigVO> values;

        public StringConfigKeyPair(string key, List<ReelSpinAnimationConfigVO> values)
        {
            this.key = key;
            this.values = values;
        }

        /// <summary>
        /// Replicate the same animation curve for all ReelSpinAnimationConfigVOs.
        /// </summary>
        public void ReplicateValuesFromIndex(int index)
        {
            // Replaces every entry, the origin's slot too, with its own clone of values[index]. An
            // out of range index throws before any change.
            ReelSpinAnimationConfigVO origin = values[index];
            for (int i = 0; i < values.Count; i++)
            {
                values[i] = origin.Clone();
            }
        }
    }

}

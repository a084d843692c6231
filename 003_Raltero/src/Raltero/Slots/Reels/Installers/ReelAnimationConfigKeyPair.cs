/*
 * Serializable pairing of one ReelAnimationConfig key with a list of spin animation configs, read
 * as one entry of the installer config's animation map.
 */
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Reels.Installers
{
    [Serializable]
    public class ReelAnimationConfigKeyPair
    {
        [SerializeField]
        public ReelAnimationConfig key;
        [SerializeField]
        public List<ReelSpinAnimationConfigVO> values;

        public ReelAnimationConfigKeyPair(ReelAnimationConfig key, List<ReelSpinAnimationConfigVO> values)
        {
            this.key = key;
            this.values = values;
        }

        /// <summary>
        /// Replicate the same animation curve for all ReelSpinAnimationConfigVOs.
        /// </summary>
        public void ReplicateValuesFromIndex(int index)
        {
            // Every slot, the origin's own included, gets a fresh clone, so no two entries share
            // curves afterwards. For example, five entries and index 2 give five copies of entry
            // 2. An index outside the list throws before anything changes.
            ReelSpinAnimationConfigVO origin = values[index];
            for (int i = 0; i < values.Count; i++)
            {
                values[i] = origin.Clone();
            }
        }
    }
}

/*
 * Serializable list that maps a WinTier to a prefab GameObject; nothing here stops one tier from
 * appearing twice.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Diamond.WinTiers
{
    [System.Serializable]
    public struct WinTiersConfig
    {
        public List<WinTierConfig> winTiers;

        [System.Serializable]
        public struct WinTierConfig
        {
            public WinTier          WinTier;
            public GameObject       prefab;
        }
    }
}

/*
 * Serializable settings naming the wild symbol id to watch and the prefab spawned as its sticky
 * overlay.
 */
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
    [System.Serializable]
    public class StickyWildsConfig
    {
        public string symbolId;
        public GameObject stickyWildPrefab;
    }
}

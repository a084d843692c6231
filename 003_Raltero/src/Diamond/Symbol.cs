/*
 * Serializable pairing of a name string with a GameObject prefab.
 */
using Diamond.Utils;
using UnityEngine;

namespace Diamond
{
    [System.Serializable]
    public struct Symbol
    {
        public GameObject prefab;
        public string name;
    }
}

/*
 * Inspector-serializable record that pairs a name, an integer id and a multiplier.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Pelvonia.Symbols
{
    [Serializable]
    public class High5ReplacementSymbol
    {
        [SerializeField] public string Name;
        [SerializeField] public int Id;
        [SerializeField] public int Multiplier;
    }
}

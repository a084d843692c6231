/*
 * Serializable data tying a symbol id to base and bonus audio clips and to a list of dimension
 * entries, each pairing a reel count with a base and a bonus prefab.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.SuperStacks
{
    [Serializable]
    public class SuperStackVO
    {
        public string SymbolId;
        public AudioClip AudioClipBase;
        public AudioClip AudioClipBonus;
        public SuperStackDimensionVO[] Dimensions;
    }

    [Serializable]
    public class SuperStackDimensionVO
    {
        public int ReelCount;
        public GameObject PrefabBase;
        public GameObject PrefabBonus;
    }
}

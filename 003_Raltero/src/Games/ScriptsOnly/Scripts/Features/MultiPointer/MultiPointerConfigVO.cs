/*
 * Serialized wheel segment values; StartMultiPointerEnvelopePickerTask sums them and wraps indices
 * over their count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    [System.Serializable]
    public class MultiPointerConfigVO
    {
        [SerializeField] public List<int> wheelValues = new List<int>();
    }
}

/*
 * Inspector-editable debug entry pairing a label with raw spin data text.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Services.SpinService.Data
{
    [Serializable]
    public class DebugLocalSpinVO
    {
        public string label;
        [TextArea]
        public string spinData;
    }
}

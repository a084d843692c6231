/*
 * Serializable debug spin entry holding a label, reel value and extra arguments.
 */
using System;

namespace Raltero.Slots.Services.SpinService.Data
{
    [Serializable]
    public class DebugSpinRequestVO
    {
        public string label;
        public string reelValue;
        public string extraArgs = "";
    }
}

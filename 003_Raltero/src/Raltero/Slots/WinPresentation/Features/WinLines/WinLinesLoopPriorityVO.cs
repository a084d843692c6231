/*
 * Serializable setting that can reorder the win-line loop by symbol. The presenter sorts lines by
 * the index of their first tile's symbol in this list, in ascending order, so symbols listed
 * earlier play first and unlisted ones play last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    [global::System.Serializable]
    public class WinLinesLoopPriorityVO
    {
        [SerializeField] [Tooltip("Turn on/off symbol animations priority")]
        private bool usePriority;
        public bool UsePriority => usePriority;

        [SerializeField] [Tooltip("Symbols to be prioritized in the animation loop (highest order indicates higher priority)")]
        private List<string> prioritySymbolsInLoopAnimation;
        public List<string> PrioritySymbolsInLoopAnimation => prioritySymbolsInLoopAnimation;

        public WinLinesLoopPriorityVO(bool usePriority, List<string> prioritySymbolsInLoopAnimation)
        {
            this.usePriority = usePriority;
            this.prioritySymbolsInLoopAnimation = prioritySymbolsInLoopAnimation;
        }
    }
}

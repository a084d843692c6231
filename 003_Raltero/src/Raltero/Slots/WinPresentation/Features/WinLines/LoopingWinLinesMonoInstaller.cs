/*
 * Scene-side installer that exposes the looping win-line settings in the inspector and hands them
 * to the plain installer, which does all the binding. Its defaults match the config class: overlay
 * from five in a row, free spins only, and half a second between lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class LoopingWinLinesMonoInstaller : MonoInstaller
    {
        [SerializeField]
        private int minimumSymbolsOfAKindWinForDarkOverlay = 5;

        [SerializeField]
        private bool shouldShowDarkOverlayOnlyOnFreespins = true;
        
        [SerializeField]
        private bool includeOnlyWinLineMultipliers;   
        
        [SerializeField]
        private float secondsBetweenWinLines = 0.5f;
        
        [SerializeField]
        private WinLinesLoopPriorityVO winLinesPriorityConfig;

        [SerializeField]
        private List<string> symbolsNotToAnimate;
        
        public override void InstallBindings()
        {
            // The config is passed as an extra argument so the container can build
            // LoopingWinLinesInstaller through its constructor.
            Container.Install<LoopingWinLinesInstaller>(new object[] { new LoopingWinlinesConfigVO(
                minimumSymbolsOfAKindWinForDarkOverlay,
                shouldShowDarkOverlayOnlyOnFreespins,
                includeOnlyWinLineMultipliers,
                secondsBetweenWinLines,
                winLinesPriorityConfig,
                symbolsNotToAnimate) });
        }
    }
}

/*
 * Delegates for animating winning and bonus symbols. Five of them take an Action named complete,
 * while AbortAnimatingSymbols, AnimateBonusSymbols and StopAnimateBonusSymbols take no arguments.
 */
namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines {

    public delegate void AbortAnimatingSymbols();
    public delegate void AnimateAllWinningSymbolOnce(System.Action complete);
    public delegate void AnimateBonusSymbols();
    public delegate void AnimateBonusSymbolsIntro(System.Action complete);
    public delegate void AnimateBonusSymbolsOnce(System.Action complete);
    public delegate void AnimateMinorWinningSymbolOnce(System.Action complete);
    public delegate void PlayBonusSymbolsIntroMusicWithDarkOverlay(System.Action complete);
    public delegate void StopAnimateBonusSymbols();
}

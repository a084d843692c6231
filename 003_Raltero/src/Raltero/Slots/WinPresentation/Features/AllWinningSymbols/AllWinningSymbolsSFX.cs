/*
 * Win summary sound keys in three levels: low, medium and high.
 */
namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
    public enum AllWinningSymbolsSFX
    {
        WinSummaryLow,
        WinSummaryMedium,
        WinSummaryHigh
    }
}

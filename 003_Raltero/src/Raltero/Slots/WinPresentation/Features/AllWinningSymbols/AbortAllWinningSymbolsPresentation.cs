/*
 * Parameterless delegate that aborts the all winning symbols presentation.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols {
    public delegate void AbortAllWinningSymbolsPresentation();
}

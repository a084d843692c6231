/*
 * Parameterless delegate that aborts the big win presentation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
namespace Raltero.Slots.WinPresentation.Features.BigWin {
    public delegate void AbortBigWin();
}

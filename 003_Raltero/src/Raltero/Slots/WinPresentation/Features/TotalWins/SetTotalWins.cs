/*
 * Two parameterless delegates: one sets total wins, the other an extended variant.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.WinTiersSystem.Tasks;

namespace Raltero.Slots.WinPresentation.Features.TotalWins
{
    public delegate void SetExtendedTotalWins();

    public delegate void SetTotalWins();
}

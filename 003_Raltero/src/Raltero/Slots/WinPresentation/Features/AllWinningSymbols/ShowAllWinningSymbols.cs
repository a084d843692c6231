/*
 * Delegate that shows all winning symbols, taking a Completed callback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
    public delegate void ShowAllWinningSymbols(Action Completed);
}

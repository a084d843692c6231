/*
 * Events asking a view to show winning symbol points with an extra Vector2, or to hide them.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
    public interface IAllWinningSymbolsPM
    {
        event Action<Vector2[], Vector2> ShowRequested;
        event Action HideRequested;
    }
}

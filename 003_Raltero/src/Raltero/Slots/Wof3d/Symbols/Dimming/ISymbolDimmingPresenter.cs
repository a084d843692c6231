/*
 * Sets a named boolean parameter to dim one symbol, the symbols at several coordinates, or all
 * symbols.
 */
using Raltero.Slots.Wof3d.Features.Envelope.Notifier;
using UnityEngine;

namespace Raltero.Slots.Wof3d.Symbols.Dimming
{
    public interface ISymbolDimmingPresenter
    {
        void DimSymbol(Vector2 coords, string parameter, bool value);
        void DimSymbols(Vector2[] coords, string parameter, bool value);
        void DimAllSymbols(string parameter, bool value);
    }
}

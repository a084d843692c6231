/*
 * Creates a GameObject for a symbol id and lists the ids it knows as a read-only collection.
 */
using UnityEngine;

namespace Raltero.Slots.Tiles.Factories {
    public interface IReelSymbolFactory
    {
        System.Collections.ObjectModel.ReadOnlyCollection<string> SymbolIDs { get; }
        GameObject Create(string reelSymbolsId);
    }
}

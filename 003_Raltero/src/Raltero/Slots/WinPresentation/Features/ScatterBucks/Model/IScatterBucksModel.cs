/*
 * Scatter bucks data source: besides Init, it answers whether scatter bucks exist, their list,
 * coordinates, symbol name and total win, tests a symbol id, and maps a symbol id and reel index
 * to a scatter bucks symbol id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks.Model {
    public interface IScatterBucksModel {
        List<ScatterBuckVO> GetScatterBucks();
        bool HasScatterBucks();
        Vector2[] GetScatterBucksCoordinates();
        string GetScatterBucksSymbolName();
        long GetScatterBucksTotalWin();
        void Init();
        bool IsScatterBucks( string symbolId );
        string GetScatterBucksSymbolId( string symbolId, int reelIndex );
    }
}

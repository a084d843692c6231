/*
 * Supplies the winning coordinates as a Vector2 array.
 */
using UnityEngine;

namespace Raltero.Slots.Wof10x {
    public interface IWof10XWinDataProvider {
        Vector2[] GetWinningCoordinates();
    }
}

/*
 * Gives nullable big symbol bounds per game mode and tests whether a reel position lies within.
 */
using Raltero.Slots.GameStates;

namespace Raltero.Slots.GameFeatures.Mystery.Model {
  public interface IBigSymbolModel {
    BigSymbolBounds? GetBigSymbolBounds(GameModeEnum gameMode);
    bool Contains(GameModeEnum gameMode, int reel, int index);
  }
}

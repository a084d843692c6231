/*
 * Fills mystery positions per game mode from string-keyed index lists and tests whether a reel and
 * index are among them.
 */
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.GameStates;

namespace Raltero.Slots.GameFeatures.Mystery.Model {
  public interface IMysteryRevealModel {
    void Populate(Dictionary<string, List<int>> mysteryReelIndexes, GameModeEnum gameMode);
    bool Contains(GameModeEnum gameMode, int reel, int index);
  }
}

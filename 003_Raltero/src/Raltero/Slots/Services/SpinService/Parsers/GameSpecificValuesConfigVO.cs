/*
 * Serializable holder of the game-specific value key names, defaulting to five keys that
 * serialized data can replace.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Services.SpinService.Parsers {
  [System.Serializable]
  public class GameSpecificValuesConfigVO {
    public List<string> GameSpecificValuesKeys = new List<string> {
      "freespins",
      "freespinsRemaining",
      "runningTotalWin",
      "multiplier",
      "hotMode"
    };
  }
}

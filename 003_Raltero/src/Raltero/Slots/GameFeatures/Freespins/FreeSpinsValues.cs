/*
 * Keys for the free spins count, remaining spins and running total win.
 */
namespace Raltero.Slots.GameFeatures.Freespins {
  public enum FreespinsValues {
    freespins,
    freespinsRemaining,
    runningTotalWin
  }
}

/*
 * Exposes the number of expanding wilds as a read-only count.
 */
namespace Raltero.Slots.ChristmasMagic {
  public interface IChristmasMagicExpandingWildsModel {
    int ExpandingWildsCount { get; }
  }
}

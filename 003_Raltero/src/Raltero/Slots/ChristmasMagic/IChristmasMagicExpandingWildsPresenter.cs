/*
 * Receives the concrete ChristmasMagicExpandingWildsView it presents.
 */
namespace Raltero.Slots.ChristmasMagic {
  public interface IChristmasMagicExpandingWildsPresenter {
      void SetView(ChristmasMagicExpandingWildsView view);
  }
}

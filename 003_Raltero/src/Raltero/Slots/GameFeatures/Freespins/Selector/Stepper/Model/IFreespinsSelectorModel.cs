/*
 * Maps a free spins count to an animator value, with a parameter name and a reset value.
 */
namespace Raltero.Slots.GameFeatures.Freespins.Selector.Stepper.Model {
  public interface IFreespinsSelectorModel {
    string SelectionParameterName { get; }
    int SelectionParameterResetValue { get; }
    int GetAnimatorValue(int freepsins);
  }
}

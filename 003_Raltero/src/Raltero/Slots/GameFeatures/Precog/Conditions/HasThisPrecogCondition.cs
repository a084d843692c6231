/*
 * Sequence condition that is met only when the precog model's current selection equals the precog
 * name given as its parameter.
 */
using Raltero.Slots.GameFeatures.Precog.Model;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Precog.Conditions
{
  [SPKCondition("HasThisPrecog", false)]
  [SPKParameter("Precog", typeof(string))]
  public class HasThisPrecogCondition : ICondition
  {
    private string _precog;
    private IPrecogModel _precogModel;

    public HasThisPrecogCondition(string precog, IPrecogModel precogModel)
    {
      _precog = precog;
      _precogModel = precogModel;
    }

    public bool isMet()
    {
      // Uses an ordinal string comparison. While no precog is selected, SelectedPrecog is null, so
      // any non-null parameter gives false.
      return _precogModel.SelectedPrecog == _precog;
    }
  }
}

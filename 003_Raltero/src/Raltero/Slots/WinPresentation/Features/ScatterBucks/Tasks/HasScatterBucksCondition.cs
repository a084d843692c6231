/*
 * Condition met only when a Scatter Bucks model is bound and the current spin record holds at
 * least one ScatterBucksOutcome; with no model bound, the optional injection leaves it null and
 * the result is false.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Zenject;


namespace Raltero.Slots.WinPresentation.Features.ScatterBucks.Tasks
{
    [SPKCondition("HasScatterBucksCondition")]
    public class HasScatterBucksCondition : ICondition
    {
        private readonly IScatterBucksModel _scatterBucksModel;
        
        public HasScatterBucksCondition([InjectOptional] IScatterBucksModel scatterBucksModel)
        {
            _scatterBucksModel = scatterBucksModel;
        }
        
        public bool isMet()
        {
            return _scatterBucksModel != null && _scatterBucksModel.HasScatterBucks();
        }
    }
}

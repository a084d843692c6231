/*
 * Task step that initialises the scatter-bucks model when one is bound and then completes either
 * way.
 */
using Raltero.Slots.Infrastructure.Configuration;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Zenject;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [SPKTask(
        nameof(InitScatterBucksModelTask))]
    
    public class InitScatterBucksModelTask : AbstractTask
    {
        private IScatterBucksModel _scatterBucksModel;

        /// <summary>
        /// The injection is optional, so the field stays null where no model is bound.
        /// </summary>
        [Inject]
        public void Init(
            [InjectOptional]
            IScatterBucksModel scatterBucksModel = null)
        {
            _scatterBucksModel = scatterBucksModel;
        }

        public override void Execute()
        {
            if (_scatterBucksModel != null)
            {
                _scatterBucksModel.Init();
            }

            // Completion is signalled even when there was no model, so the sequence never stalls
            // on this task.
            Complete();
        }
    }
}

/*
 * Base for timed tasks that do their work only when the injected feature model is active;
 * otherwise the task completes at once without calling ExecuteIfActive.
 */
using Frame.Orchestration;
using Zenject;

namespace Frame.FeatureConfig
{
    public abstract class FeatureTask<F> : TimedAbstractTask where F : IFeatureModel
    {
        [Inject] private F _feature;

        public F GetFeatureModel()
        {
            return _feature;
        }

        public override void Execute()
        {
            base.Execute();

            if (_feature.IsActive)
            {
                ExecuteIfActive();
            }
            else
            {
                Complete();
            }
        }

        protected abstract void ExecuteIfActive();
    }
}

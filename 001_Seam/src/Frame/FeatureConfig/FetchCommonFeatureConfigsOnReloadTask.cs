/*
 * A registered task that refetches common feature configs. Success completes the task. Failure
 * ignores the response and invokes OnTaskFail with this task without completing it, leaving the
 * next step to whoever set the handler. Abort completes the task.
 */
using System;
using Zenject;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.FeatureConfig
{
    [Task("FetchCommonFeatureConfigsOnReload", "Frame.FeatureConfig")]
    public class FetchCommonFeatureConfigsOnReloadTask : TimedAbstractTask, IAbortable
    {
        private IFeatureConfigFetchService _featureConfigService;

        public Action<ITask> OnTaskFail;

        [Inject]
        private void Init(IFeatureConfigFetchService featureConfigService)
        {
            _featureConfigService = featureConfigService;
        }

        public override void Execute()
        {
            base.Execute();

            _featureConfigService.FetchCommonFeatureConfigValuesAsync(Complete, seamResponse => Fail());
        }

        public void Abort()
        {
            Complete();
        }

        private void Fail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}

/*
 * Timed task that fetches terms acceptance from the legal service when either the GDPR or the
 * terms-of-service feature flag is on and the service is active; otherwise it completes at once. A
 * failed fetch is reported through OnTaskFail instead of completing.
 */
using System;
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Legal;
using Frame.Orchestration;

namespace Raltero.Modules.Legal
{
    public class RetrieveLegalTermsTask : TimedAbstractTask
    {
        private const string GDPRFeatureConfig = "gdpr.isEnabled";
        private const string ToSFeatureConfig = "termsOfService.isEnabled";
        private readonly IFeatureConfigModel _featureConfig;

        private readonly ILegalService _legalService;
        private readonly INativeInterface _nativeInterface;

        public Action<ITask> OnTaskFail;
            
        public RetrieveLegalTermsTask(ILegalService legalService, INativeInterface nativeInterface, IFeatureConfigModel featureConfig)
        {
            _featureConfig = featureConfig;
            _legalService = legalService;
            _nativeInterface = nativeInterface;
        }

        public override void Execute()
        {
            base.Execute();

            _featureConfig.TryGetConfigValueAsBool(GDPRFeatureConfig, out var GDPREnabled);
            _featureConfig.TryGetConfigValueAsBool(ToSFeatureConfig, out var ToSEnabled);

            // Either flag enables the fetch, but an inactive legal service skips it even when both
            // flags are on.
            if ((GDPREnabled || ToSEnabled) && _legalService.IsActive)
            {
                _legalService.RetrieveTermsAcceptance(Complete, OnFetchTermsFail);
            }
            else
            {
                Complete();
            }
        }

        private void OnFetchTermsFail(string response)
        {
            // The failure text is dropped; only the task itself is passed to the listener.
            OnTaskFail?.Invoke(this);
        }
    }
}

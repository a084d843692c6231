/*
 * Runs as an orchestration task that decides whether the GDPR consent popup must be shown, and
 * finishes once that decision or the user's answer is settled. Execute stops early for non-EU
 * users, a flag that does not read true, an inactive legal service, or legacy GDPR acceptance on
 * the native side. Otherwise FinishGDPREvaluation checks the GDPR and marketing documents. When
 * either needs consent, the popup's close callback records the answers, fires
 * GDPRConsentAcceptedSignal and completes the task. Every other path completes immediately.
 */
using Frame.Analytics;
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Legal;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Zenject;

namespace Raltero.Modules.Legal
{
    public class EvaluateGDPRTask : TimedAbstractTask
    {
        private const string GDPRFeatureConfig = "gdpr.isEnabled";

        private readonly IFeatureConfigModel _featureConfig;
        private readonly ILegalService _legalService;
        private readonly IPopupService _popupService;
        private readonly INativeInterface _nativeInterface;
        private SignalBus _bus;

        public EvaluateGDPRTask(ILegalService legalService,
            IPopupService popupService,
            INativeInterface nativeInterface,
            IFeatureConfigModel featureConfig,
            SignalBus bus)
        {
            _featureConfig = featureConfig;
            _legalService = legalService;
            _popupService = popupService;
            _nativeInterface = nativeInterface;
            _bus = bus;
        }

        public override void Execute()
        {
            base.Execute();

            if (!_legalService.IsEU())
            {
                Complete();
                return;
            }

            // The lookup's return value is ignored, so only a flag that reads true lets evaluation
            // continue.
            _featureConfig.TryGetConfigValueAsBool(GDPRFeatureConfig, out var GDPREnabled);

            // Legacy GDPR acceptance recorded natively skips the popup entirely.
            if (GDPREnabled && _legalService.IsActive && !_nativeInterface.HasAcceptedLegacyLegal("GDPR"))
            {
                FinishGDPREvaluation();
            }
            else
            {
                Complete();
            }
        }

        private void FinishGDPREvaluation()
        {
            bool gdprAvailable = _legalService.DocumentExists("GDPR");
            // A document needs consent only when all three hold: it exists, it is new, and it has
            // not been accepted locally.
            bool gdprNeeded = gdprAvailable && _legalService.IsNewDocument("GDPR") && !_legalService.IsDocumentLocallyAccepted("GDPR");
            bool marketingNeeded = _legalService.DocumentExists("Marketing data usage") && _legalService.IsNewDocument("Marketing data usage") && !_legalService.IsDocumentLocallyAccepted("Marketing data usage");
            if ((gdprAvailable && gdprNeeded) || marketingNeeded)
            {
                // The optional checkbox starts ticked when marketing consent is needed. Its final
                // state is stored as the marketing answer only in that case, while GDPR is always
                // marked accepted.
                _popupService.ShowModalScreen("GDPR_popup", true, new GDPRPopupParams(_legalService.GetDocumentInfo("GDPR").data, marketingNeeded, adsAllowed =>
                     {
                         if (marketingNeeded)
                         {
                             _legalService.UpdateLegalDocumentStatus("Marketing data usage", adsAllowed);
                         }

                         _legalService.UpdateLegalDocumentStatus("GDPR", true);
                         _bus.Fire<GDPRConsentAcceptedSignal>();
                         Complete();
                     }),
                     () =>
                     {
                         _bus.Fire<GDPRPopupOpenedSignal>();
                     },
                     shouldThrowException: false,
                     overrideCurrent: true);
                // Returning here leaves the task incomplete until the popup's close callback calls
                // Complete.
                return;
            }

            Complete();
        }
    }
}

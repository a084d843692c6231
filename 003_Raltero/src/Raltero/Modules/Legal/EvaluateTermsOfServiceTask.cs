/*
 * Runs as an orchestration task that shows a terms-of-service popup when the ToS or Privacy
 * document still needs the user's acceptance, and announces the opted-in document IDs whenever it
 * completes. Execute gates on the termsOfService.isEnabled flag, an active legal service and
 * missing legacy acceptance of either document. FinishTCEvaluation then picks either the USA
 * variant of the popup, which also records whether the user is from California, or the generic
 * one. Both variants mark the pending documents accepted, fire ToSConsentAcceptedSignal and
 * complete from their close callbacks. The overridden Complete fires LegalValidationCompleteSignal
 * on every completion path, including the early ones.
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
    public class EvaluateTermsOfServiceTask : TimedAbstractTask
    {
        /// <summary>
        /// Feature-config key read in Execute; only a value that reads true lets the popup path
        /// run.
        /// </summary>
        private const string ToSFeatureConfig = "termsOfService.isEnabled";

        private readonly IFeatureConfigModel _featureConfig;
        private readonly ILegalService _legalService;
        private readonly IPopupService _popupService;
        private readonly INativeInterface _nativeInterface;
        private readonly SignalBus _bus;

        public EvaluateTermsOfServiceTask(ILegalService legalService,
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

            // The lookup's return value is ignored, so only a flag that reads true continues.
            // There is no region check before this, unlike the GDPR task.
            _featureConfig.TryGetConfigValueAsBool(ToSFeatureConfig, out var ToSEnabled);

            if (ToSEnabled && _legalService.IsActive)
            {
                // Evaluation continues if either document lacks legacy acceptance on the native
                // side. Only when both are accepted there does the task go straight to Complete.
                if (!_nativeInterface.HasAcceptedLegacyLegal("ToS") || !_nativeInterface.HasAcceptedLegacyLegal("Privacy"))
                {
                    FinishTCEvaluation();
                    return;
                }
            }

            Complete();
        }

        private void FinishTCEvaluation()
        {
            // Each flag needs all three conditions: the document exists, it is new, and it is not
            // yet accepted locally. The popup callbacks capture these values, so they reflect the
            // state at the moment the popup was opened.
            bool termsNeeded = _legalService.DocumentExists("ToS") && _legalService.IsNewDocument("ToS") && !_legalService.IsDocumentLocallyAccepted("ToS");
            bool privacyNeeded = _legalService.DocumentExists("Privacy") && _legalService.IsNewDocument("Privacy") && !_legalService.IsDocumentLocallyAccepted("Privacy");
            // With neither document pending, the task completes at once without a popup.
            if (termsNeeded || privacyNeeded)
            {
                if (_legalService.IsUSA())
                {
                    // Stored legal marks may be null; the popup then starts with the California
                    // choice off.
                    LegalMarksVO legalMarksVO = _legalService.GetLegalMarks();
                    bool fromCalifornia = legalMarksVO?.IsFromCalifornia ?? false;
                    // Both popup variants display the ToS document text, even when only Privacy is
                    // pending.
                    _popupService.ShowModalScreen("USATermsOfService_popup", true, new USATermsOfServicePopupParams(_legalService.GetDocumentInfo("ToS").data, fromCalifornia, 
                                                                                                                            checkIsFromCalifornia => {
                                                                                                                                // Reuses the stored marks object when one exists, so
                                                                                                                                // its other values are kept. Only IsFromCalifornia
                                                                                                                                // is overwritten with the user's choice before the
                                                                                                                                // marks are stored.
                                                                                                                                LegalMarksVO marks = legalMarksVO ?? new LegalMarksVO();
                                                                                                                                marks.IsFromCalifornia = checkIsFromCalifornia;
                                                                                                                                _legalService.StoreLegalMarks(marks);
                                                                                                                                // Only documents that were pending when the popup
                                                                                                                                // opened are marked accepted.
                                                                                                                                if (termsNeeded)
                                                                                                                                {
                                                                                                                                    _legalService.UpdateLegalDocumentStatus("ToS", true);
                                                                                                                                }

                                                                                                                                if (privacyNeeded)
                                                                                                                                {
                                                                                                                                    _legalService.UpdateLegalDocumentStatus("Privacy", true);
                                                                                                                                }

                                                                                                                                // The signal and Complete run only after the
                                                                                                                                // statuses and marks have been written.
                                                                                                                                _bus.Fire<ToSConsentAcceptedSignal>();
                                                                                                                                Complete();
                                                                                                                            }),
                                                                                                                            () =>
                                                                                                                            {
                                                                                                                                // Fired from the popup-opened callback, separately
                                                                                                                                // from acceptance.
                                                                                                                                _bus.Fire<ToSPopupOpenedSignal>();
                                                                                                                            },
                                                                                                                            shouldThrowException: false,
                                                                                                                            overrideCurrent: true);
                }
                else
                {
                    // Outside the USA the popup takes no region input, and its close callback
                    // receives no arguments.
                    _popupService.ShowModalScreen("TermsOfService_popup", true, new TermsOfServicePopupParams(_legalService.GetDocumentInfo("ToS").data,
                                                                                                                () =>
                                                                                                                {
                                                                                                                    if (termsNeeded)
                                                                                                                    {
                                                                                                                        _legalService.UpdateLegalDocumentStatus("ToS", true);
                                                                                                                    }

                                                                                                                    if (privacyNeeded)
                                                                                                                    {
                                                                                                                        _legalService.UpdateLegalDocumentStatus("Privacy", true);
                                                                                                                    }

                                                                                                                    _bus.Fire<ToSConsentAcceptedSignal>();
                                                                                                                    // On this path Complete is reached only through this
                                                                                                                    // callback, so the task stays pending while the
                                                                                                                    // popup is up.
                                                                                                                    Complete();
                                                                                                                }),
                                                                                                                () =>
                                                                                                                {
                                                                                                                    _bus.Fire<ToSPopupOpenedSignal>();
                                                                                                                },
                                                                                                                shouldThrowException: false,
                                                                                                                overrideCurrent: true);
                }
            }
            else
            {
                Complete();
            }
        }

        /// <summary>
        /// Every exit of the task passes through here, so LegalValidationCompleteSignal fires
        /// before the base class finishes the task, whether or not a popup was shown.
        /// </summary>
        protected override void Complete()
        {
            _bus.Fire(new LegalValidationCompleteSignal { DocumentIds = GetDocumentIdsString() });
            base.Complete();
        }

        /// <summary>
        /// Joins the legal service's opt-in document IDs with a comma and a space. For example,
        /// ["ToS", "Privacy"] gives "ToS, Privacy", a single ID gives just that ID, and an empty
        /// array gives an empty string.
        /// </summary>
        private string GetDocumentIdsString()
        {
            string result = string.Empty;
            string[] ids = _legalService.GetOptInDocumentIds();

            // The empty case must return early because the last element is read after the loop.
            if (ids.Length == 0)
            {
                return result;
            }

            // Appends a separator after every ID except the last, which is added after the loop.
            for (var i = 0; i < ids.Length - 1; i++)
            {
                result += ids[i];
                result += ", ";
            }

            result += ids[ids.Length - 1];

            return result;
        }
    }
}

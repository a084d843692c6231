/*
 * Timed task that first pushes the legal marks' California flag to the user's profile, when both
 * marks and a user id exist, and then calls AttemptOptIn. An opt-in failure hides the spinner and
 * shows a dialog whose OK button calls AttemptOptIn again, so the user can retry any number of
 * times. Completing hides the spinner and fires a signal listing the opt-in document ids separated
 * by commas.
 */
using Frame.Analytics;
using Frame.Authentication;
using Frame.Legal;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using System.Collections.Generic;
using Zenject;

namespace Raltero.Modules.Legal
{
    public partial class LegalOptTask : TimedAbstractTask
    {
        private readonly ILegalService _legalService;
        private readonly IPopupService _popupService;
        private readonly IScreenManager _screenManager;
        private readonly IAuthenticationService _authenticationService;
        private readonly IUserService _userService;
        private SignalBus _bus;

        public LegalOptTask(ILegalService legalService, IPopupService popupService, IScreenManager screenManager,
                            IAuthenticationService authenticationService, IUserService userService, SignalBus bus)
        {
            _legalService = legalService;
            _popupService = popupService;
            _screenManager = screenManager;
            _authenticationService = authenticationService;
            _userService = userService;
            _bus = bus;
        }

        public override void Execute()
        {
            base.Execute();

            // The profile update is sent before opt-in, and Execute does not wait for its result.
            AttemptSaveLegalMarks();

            AttemptOptIn();
        }

        private void OnOptInFail(string errorMessage)
        {
            _screenManager.HideSpinner();
            // The OK button retries through AttemptOptIn; errorMessage is not shown to the user.
            _popupService.ShowMessageDialog("Oops", "We couldn't save your acceptance, please try again.", "OK", AttemptOptIn, null);
        }

        private void AttemptSaveLegalMarks()
        {
            LegalMarksVO legalMarks = _legalService.GetLegalMarks();

            // Skipped when the legal service returns no marks or the user has no id.
            if (legalMarks != null && _userService.UserModel.User.Id != null)
            {
                _authenticationService.UpdateProfile(_userService.UserModel, new Dictionary<string, object> { { "isFromCalifornia", legalMarks.IsFromCalifornia } });
            }
        }

        /// <summary>
        /// Every completion path hides the spinner and fires LegalValidationCompleteSignal before
        /// the base class completes the task.
        /// </summary>
        protected override void Complete()
        {
            _screenManager.HideSpinner();

            _bus.Fire(new LegalValidationCompleteSignal { DocumentIds = GetDocumentIdsString() });

            base.Complete();
        }

        private string GetDocumentIdsString()
        {
            string optInDocumentIdString = string.Empty;
            string[] optInDocumentIds = _legalService.GetOptInDocumentIds();

            // An empty id array gives an empty string in the signal.
            if (optInDocumentIds.Length == 0)
            {
                return optInDocumentIdString;
            }

            // Every id but the last gets a trailing separator; e.g. ["a","b","c"] builds "a, b, "
            // and then appends "c" to give "a, b, c".
            for (int i = 0; i < optInDocumentIds.Length - 1; i++)
            {
                optInDocumentIdString += optInDocumentIds[i];
                optInDocumentIdString += ", ";
            }

            optInDocumentIdString += optInDocumentIds[optInDocumentIds.Length - 1];

            return optInDocumentIdString;
        }
    }
}

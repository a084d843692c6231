namespace Raltero.Modules.Legal
{
    public partial class LegalOptTask
    {
        /// <summary>
        /// Saves the acceptance under a spinner; success completes the task and a failure goes to
        /// OnOptInFail, which offers a retry.
        /// </summary>
        private void AttemptOptIn()
        {
            _screenManager.ShowSpinner("PLEASE WAIT...");
            _legalService.OptIn(Complete, OnOptInFail);
        }
    }
}

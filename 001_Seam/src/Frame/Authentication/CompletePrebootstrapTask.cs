using System;
using Frame.Orchestration;

namespace Frame.Authentication
{
    /// <summary>
    /// Restores the stored backend session before login. A failure is reported through OnFail
    /// with the error code and message, and the task does not complete.
    /// </summary>
    public class CompletePrebootstrapTask : TimedAbstractTask
    {
        public event Action<int, string> OnFail;

        private readonly IAuthenticationService _authenticationService;

        public CompletePrebootstrapTask(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        public override void Execute()
        {
            base.Execute();
            _authenticationService.CompletePrebootstrap(Complete, (errorCode, errorMessage) =>
            {
                OnFail?.Invoke(errorCode, errorMessage);
            });
        }
    }
}

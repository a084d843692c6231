using Frame.Orchestration;

namespace Frame.Authentication
{
    /// <summary>
    /// Logs the player out and completes when the logout has finished.
    /// </summary>
    public class LogoutTask : TimedAbstractTask, IAbortable
    {
        private readonly IUserService _userService;

        public LogoutTask(IUserService userService)
        {
            _userService = userService;
        }

        public override void Execute()
        {
            base.Execute();
            _userService.Logout(onComplete: Complete);
        }

        public void Abort()
        {
            Complete();
        }
    }
}

/*
 * Orchestration task that completes when the login screen reports that login is complete. Execute
 * finds a LoginScreenView among the current screen's children, inactive ones included, and listens
 * to its OnLoginCompleted event. The listener removes itself and then completes the task. If no
 * view is found, nothing is subscribed and the task stays incomplete.
 */
using Frame.Orchestration;
using Frame.ScreenManagement;
using Zenject;

namespace Raltero.Modules.UI.LoginScreen
{
    public class WaitForLoginTask : TimedAbstractTask
    {
        private LoginScreenView _loginScreenView;
        private IScreenModel _screenModel;

        [Inject] public void Init(IScreenModel screenModel) => _screenModel = screenModel;

        public override void Execute()
        {
            base.Execute();

            // Searches only under the screen that is current when Execute runs, so the login
            // screen has to be current at that point.
            _loginScreenView = _screenModel.CurrentScreenTransform.GetComponentInChildren<LoginScreenView>(true);
            _loginScreenView?.OnLoginCompleted.AddListener(OnLoginFinished);
        }

        private void OnLoginFinished()
        {
            _loginScreenView?.OnLoginCompleted.RemoveListener(OnLoginFinished);
            Complete();
        }
    }
}

/*
 * Orchestration task holding a location name fixed at construction; executing it hands that name
 * to the navigation service, which records it and raises its change event, and then completes
 * immediately.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Raltero.Modules.Navigation
{
    public class SetLocationTask : TimedAbstractTask
    {
        private INavigationService _navigationService;
        private string _location;
        
        public SetLocationTask(INavigationService navigationService, string location)
        {
            _navigationService = navigationService;
            _location = location;
        }

        public override void Execute()
        {
            base.Execute();
            _navigationService.SetLocation(_location);
            Complete();
        }
    }
}

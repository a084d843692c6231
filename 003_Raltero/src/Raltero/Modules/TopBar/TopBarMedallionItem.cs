/*
 * Top-bar item that stays invisible until a specific machine is unlocked, because Show and Hide
 * pass through only after that. If the machine is locked at injection, the item listens for the
 * user's unlock event. When the matching sku arrives, it unsubscribes and shows itself.
 */
using Raltero.Modules.GrandUsers;
using Raltero.Modules.MillionaireMachine;
using Zenject;

namespace Raltero.Modules.TopBar
{
    public class TopBarMedallionItem : TopBarItem
    {
        private IMillionaireMachineService _mmService;
        private IGrandUser _user;

        [Inject]
        private void InitMedallion(IMillionaireMachineService mmService, IGrandUser user)
        {
            _mmService = mmService;
            _user = user;
            if(!_mmService.MachineIsUnlocked)
            {
                _user.MachineUnlockedEvent += OnMachineUnlocked;
            }
        }

        /// <summary>
        /// Other machines' unlock events are ignored, and the item keeps listening.
        /// </summary>
        private void OnMachineUnlocked(string machineSku)
        {
            if(machineSku == _mmService.MachineSku)
            {
                _user.MachineUnlockedEvent -= OnMachineUnlocked;
                Show();
            }
        }

        public override void Show()
        {
            if(_mmService.MachineIsUnlocked)
            {
                base.Show();
            }
        }

        public override void Hide()
        {
            if (_mmService.MachineIsUnlocked)
            {
                base.Hide();
            }
        }

        private void OnDestroy()
        {
            // Unsubscribes only when still locked, because the matching unlock event already
            // removed the handler.
            if(!_mmService.MachineIsUnlocked)
            {
                _user.MachineUnlockedEvent -= OnMachineUnlocked;
            }
        }
    }
}

/*
 * Binds IHostService to a single HostService. The inspector-edited condition list is passed as the
 * List<HostConditionData> argument, and the container resolves the other constructor dependencies.
 * Only the interface is bound, so the concrete HostService type cannot be resolved by itself.
 */
using System.Collections.Generic;
using Frame.Authentication;
using Frame.FeatureConfig;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.Modules.Dashboard;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.HourlyBonus;
using Raltero.Modules.MillionaireMachine;
using Raltero.Modules.Rewards;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.HostService
{
    public class HostServiceInstaller : MonoInstaller<HostServiceInstaller>
    {
        [SerializeField] private List<HostConditionData> _conditions;
        
        public override void InstallBindings()
        {
            Container.Bind<IHostService>().To<HostService>().AsSingle().WithArguments(_conditions);
        }
    }
}

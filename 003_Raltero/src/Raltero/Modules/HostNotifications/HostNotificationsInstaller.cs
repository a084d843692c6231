/*
 * Registers HostNotificationsService in the Zenject container as a single instance. It is bound to
 * every interface it implements and to its own type, so all of these resolve to the same object.
 * The four inspector-set strings are passed in as extra constructor arguments.
 */
using Raltero.Modules.HourlyBonus;
using Raltero.Modules.Messaging.LocalNotifications;
using Zenject;
using UnityEngine;

namespace Raltero.Modules.HostNotifications
{
    public class HostNotificationsInstaller : MonoInstaller
    {
        [SerializeField] private string _popupSuffix;
        [SerializeField] private string _dictionarySuffix;
        [SerializeField] private string _featureKey;
        [SerializeField] private string _hostNameFeatureKey;
        
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<HostNotificationsService>().AsSingle()
                .WithArguments(_popupSuffix, _dictionarySuffix, _featureKey, _hostNameFeatureKey);
        }
    }
}

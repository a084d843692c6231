/*
 * Registers the local notification service as a single shared instance, passing the inspector-set
 * feature key and the three notification channel names as constructor arguments.
 */
using Zenject;

namespace Raltero.Modules.Messaging.LocalNotifications {
    public class LocalNotificationInstaller : MonoInstaller<DailyBonusInstaller>
    {
        
        public string IsActiveKey;
        public string DailyBonusChannel;
        public string HourlyBonusChannel; 
        public string WinnersRushChannel;
            
        public override void InstallBindings()
        {
            Container.Bind<ILocalNotificationService>().To<LocalNotificationService>().AsSingle().WithArguments(
                IsActiveKey, HourlyBonusChannel, DailyBonusChannel, WinnersRushChannel
            );
        }
    }
}

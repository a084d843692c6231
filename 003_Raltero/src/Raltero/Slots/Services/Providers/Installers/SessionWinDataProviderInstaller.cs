/*
 * Zenject installer that binds ISessionWinDataProvider to one shared SessionWinDataProvider
 * instance in the container.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Managers;

namespace Raltero.Slots.Services.Providers.Installers
{
    public class SessionWinDataProviderInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ISessionWinDataProvider>().To<SessionWinDataProvider>().AsSingle();
        }
    }
}

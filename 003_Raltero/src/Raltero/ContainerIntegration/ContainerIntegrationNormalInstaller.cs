/*
 * A plain Zenject installer that binds the spin message builder. It also offers overridable
 * registration hooks and a helper for registering disposable message handlers.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using System;
using Zenject;

namespace Raltero.ContainerIntegration
{
    public class ContainerIntegrationNormalInstaller : Installer
    {

        #region Register subscribed messages when start game.
        /// <summary>
        /// These are empty virtual hooks that subclasses can override.
        /// </summary>
        protected virtual void RegisterSeamGameInitRequestMessageHandler() { }
        protected virtual void RegisterSeamSpinRequestMessageHandler() { }
        #endregion

        public override void InstallBindings()
        {
            BindRalteroApplication();
        }

        private void BindRalteroApplication()
        {
            Container.Bind<ISpinMessageBuilder>().To<SeamSpinMessageBuilder>().AsSingle();
        }

        /// <summary>
        /// AsSingle makes both bindings share one T instance, and NonLazy creates it when the
        /// container starts rather than on first request.
        /// </summary>
        protected void RegisterMessagesSupport<T>() where T : IDisposable
        {
            Container.Bind<T>().AsSingle().NonLazy();
            Container.Bind<IDisposable>().To<T>().AsSingle().NonLazy();
        }
    }
}

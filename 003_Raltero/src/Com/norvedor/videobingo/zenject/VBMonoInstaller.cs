/*
 * Base Zenject installer that fixes the binding order for every derived installer. The sealed
 * InstallBindings calls overridable hooks in this order: pre-bindings, models, services, signals,
 * commands, MonoBehaviours, view-mediator bindings, other bindings, execution order and
 * post-bindings. The default pre-binding step stores the last parent container, and destroying the
 * component clears it.
 */
using UnityEngine;

using Zenject;

using System.Linq;

namespace com.norvedor.videobingo.zenject
{
    /// <summary>
    /// TDerived must be the deriving class itself, as MonoInstaller&lt;TDerived&gt; requires.
    /// </summary>
    public class VBMonoInstaller<TDerived> : MonoInstaller<TDerived>
        where TDerived : VBMonoInstaller<TDerived>
    {
        [ SerializeField ]
        private ViewMediatorBinder viewMediatorBinder;

        protected DiContainer ParentContainer;

        public sealed override void InstallBindings()
        {
            PreBindings();

            InstallModels();
            InstallServices();
            InstallSignals();
            InstallCommands();
            InstallMonobehaviours();
            InstallViewMediatorBindings();
            InstallOtherBindings();

            BindExecutionOrder();

            PostBindings();
        }

        protected virtual void PreBindings()
        {
            // A root container has no parents, so ParentContainer stays null; when there are
            // several parents, the last one is used.
            if ( Container.ParentContainers.Any() )
            {
                ParentContainer = Container.ParentContainers.Last();
            }
        }

        protected virtual void InstallModels()
        {
        }

        protected virtual void InstallServices()
        {
        }

        protected virtual void InstallSignals()
        {
        }

        protected virtual void InstallCommands()
        {
        }

        protected virtual void InstallMonobehaviours()
        {
        }

        protected virtual void InstallViewMediatorBindings()
        {
            // Skipped when no binder is assigned in the inspector.
            if ( viewMediatorBinder != null )
            {
                viewMediatorBinder.InstallViewMediatorBindings();
            }
        }

        protected virtual void InstallOtherBindings()
        {
        }

        protected virtual void BindExecutionOrder()
        {
        }

        protected virtual void PostBindings()
        {
        }

        private void OnDestroy()
        {
            UninstallBindings();
        }

        protected virtual void UninstallBindings()
        {
            ParentContainer = null;
        }
    }
}

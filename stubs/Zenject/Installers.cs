// Stand-in for Zenject (dependency injection for Unity): Installer, Installer<T>, MonoInstaller, ScriptableObjectInstaller.
using System;
using UnityEngine;

namespace Zenject
{
    public interface IInstaller
    {
        void InstallBindings();

        bool IsEnabled { get; }
    }

    /// <summary>A plain installer; the container that builds it injects Container.</summary>
    public abstract class InstallerBase : IInstaller
    {
        [Inject] private DiContainer _container = null;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public virtual bool IsEnabled
        {
            get { return true; }
        }

        public abstract void InstallBindings();
    }

    public abstract class Installer : InstallerBase
    {
    }

    public abstract class Installer<TDerived> : InstallerBase
        where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    public abstract class Installer<TParam1, TDerived> : InstallerBase
        where TDerived : Installer<TParam1, TDerived>
    {
        public static void Install(DiContainer container, TParam1 param1)
        {
            container.Instantiate<TDerived>(new object[] { param1 }).InstallBindings();
        }
    }

    public abstract class Installer<TParam1, TParam2, TDerived> : InstallerBase
        where TDerived : Installer<TParam1, TParam2, TDerived>
    {
        public static void Install(DiContainer container, TParam1 param1, TParam2 param2)
        {
            container.Instantiate<TDerived>(new object[] { param1, param2 }).InstallBindings();
        }
    }

    /// <summary>An installer that is a component; a context runs it after injecting Container.</summary>
    public class MonoInstaller : MonoBehaviour, IInstaller
    {
        [Inject] private DiContainer _container = null;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public virtual bool IsEnabled
        {
            get { return enabled; }
        }

        public virtual void InstallBindings()
        {
            throw new NotImplementedException($"{GetType()} does not override InstallBindings");
        }
    }

    /// <summary>
    /// Unlike Zenject, whose MonoInstaller&lt;TDerived&gt; adds static InstallFromResource methods
    /// that load and run a prefab installer, this stub adds nothing to MonoInstaller.
    /// </summary>
    public class MonoInstaller<TDerived> : MonoInstaller
        where TDerived : MonoInstaller<TDerived>
    {
    }

    /// <summary>An installer kept as an asset; a context runs it after injecting Container.</summary>
    public class ScriptableObjectInstaller : ScriptableObject, IInstaller
    {
        [Inject] private DiContainer _container = null;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public virtual bool IsEnabled
        {
            get { return true; }
        }

        public virtual void InstallBindings()
        {
            throw new NotImplementedException($"{GetType()} does not override InstallBindings");
        }
    }

    /// <summary>
    /// Unlike Zenject, whose ScriptableObjectInstaller&lt;TDerived&gt; adds static
    /// InstallFromResource methods that load and run the asset, this stub adds nothing to
    /// ScriptableObjectInstaller.
    /// </summary>
    public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller
        where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }
}

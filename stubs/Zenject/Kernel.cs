// Stand-in for Zenject (dependency injection for Unity): IInitializable/ITickable/IDisposable... and the kernel that runs them for a context.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    public interface ILateTickable
    {
        void LateTick();
    }

    public interface IFixedTickable
    {
        void FixedTick();
    }

    public interface ILateDisposable
    {
        void LateDispose();
    }

    /// <summary>
    /// Added to a context's game object once the context has run: initializes the container's own
    /// IInitializables, ticks its ITickables every frame and disposes its IDisposables when the
    /// game object is destroyed.
    /// </summary>
    public class MonoKernel : MonoBehaviour
    {
        private List<ITickable> _tickables = new List<ITickable>();
        private List<ILateTickable> _lateTickables = new List<ILateTickable>();
        private List<IFixedTickable> _fixedTickables = new List<IFixedTickable>();
        private List<IDisposable> _disposables = new List<IDisposable>();
        private List<ILateDisposable> _lateDisposables = new List<ILateDisposable>();
        private bool _initialized;
        private bool _disposed;
        private DiContainer _startContainer;

        public bool IsDestroyed
        {
            get { return _disposed; }
        }

        /// <summary>Resolves and initializes the container's own IInitializables now, or on this kernel's Start.</summary>
        public void Initialize(DiContainer container, bool onStart = false)
        {
            if (_initialized)
            {
                return;
            }
            if (onStart)
            {
                _startContainer = container;
                return;
            }
            _initialized = true;

            // Only the container's own bindings: a parent's are run by the parent's kernel.
            var initializables = ResolveLocal<IInitializable>(container);
            _tickables = ResolveLocal<ITickable>(container);
            _lateTickables = ResolveLocal<ILateTickable>(container);
            _fixedTickables = ResolveLocal<IFixedTickable>(container);
            _disposables = ResolveLocal<IDisposable>(container);
            _lateDisposables = ResolveLocal<ILateDisposable>(container);

            foreach (var initializable in initializables)
            {
                initializable.Initialize();
            }
        }

        private static List<T> ResolveLocal<T>(DiContainer container)
        {
            var context = new InjectContext(container, typeof(T)) { SourceType = InjectSources.Local };
            var result = new List<T>();
            foreach (var instance in container.ResolveAll(context))
            {
                // A binding shared by several contracts gives the same object once.
                if (!result.Contains((T)instance))
                {
                    result.Add((T)instance);
                }
            }
            // A stable sort, so equal orders keep the binding order.
            return result.OrderBy(item => container.GetExecutionOrder(item)).ToList();
        }

        public virtual void Start()
        {
            if (_startContainer != null)
            {
                Initialize(_startContainer);
            }
        }

        public virtual void Update()
        {
            if (!_initialized || _disposed)
            {
                return;
            }
            foreach (var tickable in _tickables.ToArray())
            {
                tickable.Tick();
            }
        }

        public virtual void FixedUpdate()
        {
            if (!_initialized || _disposed)
            {
                return;
            }
            foreach (var tickable in _fixedTickables.ToArray())
            {
                tickable.FixedTick();
            }
        }

        public virtual void LateUpdate()
        {
            if (!_initialized || _disposed)
            {
                return;
            }
            foreach (var tickable in _lateTickables.ToArray())
            {
                tickable.LateTick();
            }
        }

        public virtual void OnDestroy()
        {
            if (!_initialized || _disposed)
            {
                return;
            }
            _disposed = true;
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
            foreach (var disposable in _lateDisposables)
            {
                disposable.LateDispose();
            }
        }
    }
}

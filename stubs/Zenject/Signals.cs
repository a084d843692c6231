// Stand-in for Zenject (dependency injection for Unity): SignalBus, DeclareSignal, BindSignal, SignalBusInstaller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
    public enum SignalMissingHandlerResponses
    {
        Ignore,
        Throw,
        Warn,
    }

    /// <summary>A declared signal type in one container, with the callbacks subscribed to it.</summary>
    public class SignalDeclaration
    {
        internal readonly List<SignalSubscription> Subscriptions = new List<SignalSubscription>();

        /// <summary>Base signal types whose subscribers also receive this signal.</summary>
        internal readonly List<Type> BaseSignalTypes = new List<Type>();

        public SignalDeclaration(Type signalType, object identifier)
        {
            SignalType = signalType;
            Identifier = identifier;
        }

        public Type SignalType { get; }
        public object Identifier { get; internal set; }
        public SignalMissingHandlerResponses MissingHandlerResponse { get; internal set; } = SignalMissingHandlerResponses.Warn;

        internal void Fire(object signal)
        {
            if (Subscriptions.Count == 0)
            {
                if (MissingHandlerResponse == SignalMissingHandlerResponses.Throw)
                {
                    throw new ZenjectException($"Fired signal '{SignalType.Name}' but no subscriptions found! If this is intentional then either add OptionalSubscriber() to the binding or change the default in ZenjectSettings");
                }
                if (MissingHandlerResponse == SignalMissingHandlerResponses.Warn)
                {
                    UnityEngine.Debug.LogWarning($"Fired signal '{SignalType.Name}' but no subscriptions found!");
                }
                return;
            }

            // Callbacks added while firing wait for the next fire; removed ones are skipped.
            foreach (var subscription in Subscriptions.ToArray())
            {
                if (subscription.Active)
                {
                    subscription.Callback(signal);
                }
            }
        }
    }

    internal class SignalSubscription
    {
        public object Token;
        public Action<object> Callback;
        public SignalDeclaration Declaration;
        public bool Active = true;
    }

    public class DeclareSignalBinder
    {
        private readonly SignalDeclaration _declaration;

        public DeclareSignalBinder(SignalDeclaration declaration)
        {
            _declaration = declaration;
        }

        internal SignalDeclaration Declaration
        {
            get { return _declaration; }
        }

        public DeclareSignalBinder WithId(object identifier)
        {
            _declaration.Identifier = identifier;
            return this;
        }

        public DeclareSignalBinder OptionalSubscriber()
        {
            _declaration.MissingHandlerResponse = SignalMissingHandlerResponses.Ignore;
            return this;
        }

        public DeclareSignalBinder OptionalSubscriberWithWarning()
        {
            _declaration.MissingHandlerResponse = SignalMissingHandlerResponses.Warn;
            return this;
        }

        public DeclareSignalBinder RequireSubscriber()
        {
            _declaration.MissingHandlerResponse = SignalMissingHandlerResponses.Throw;
            return this;
        }

        /// <summary>Signals are always delivered at once, during Fire.</summary>
        public DeclareSignalBinder RunSync()
        {
            return this;
        }
    }

    /// <summary>
    /// Delivers signals to subscribers. Each container with signals gets its own bus; a bus sees
    /// the signals declared in its own container and, through its parent bus, in the ancestors.
    /// </summary>
    public class SignalBus : ILateDisposable
    {
        private readonly DiContainer _container;
        private readonly SignalBus _parentBus;
        private readonly Dictionary<(Type, object, object), SignalSubscription> _subscriptions =
            new Dictionary<(Type, object, object), SignalSubscription>();

        public SignalBus(DiContainer container)
        {
            _container = container;
            var parent = container.ParentContainers.FirstOrDefault();
            _parentBus = parent == null ? null : (SignalBus)parent.TryResolve(typeof(SignalBus));
        }

        public SignalBus ParentBus
        {
            get { return _parentBus; }
        }

        public bool IsSignalDeclared<TSignal>()
        {
            return GetDeclaration(typeof(TSignal), null) != null;
        }

        public bool IsSignalDeclared(Type signalType)
        {
            return GetDeclaration(signalType, null) != null;
        }

        public void Fire<TSignal>()
        {
            FireId<TSignal>(null);
        }

        public void FireId<TSignal>(object identifier)
        {
            FireDeclaration(RequireDeclaration(typeof(TSignal), identifier), Activator.CreateInstance(typeof(TSignal)));
        }

        public void Fire<TSignal>(TSignal signal)
        {
            FireDeclaration(RequireDeclaration(typeof(TSignal), null), signal);
        }

        public void FireId<TSignal>(object identifier, TSignal signal)
        {
            FireDeclaration(RequireDeclaration(typeof(TSignal), identifier), signal);
        }

        public void Fire(object signal)
        {
            FireDeclaration(RequireDeclaration(signal.GetType(), null), signal);
        }

        public void TryFire<TSignal>()
        {
            var declaration = GetDeclaration(typeof(TSignal), null);
            if (declaration != null)
            {
                FireDeclaration(declaration, Activator.CreateInstance(typeof(TSignal)));
            }
        }

        public void TryFire<TSignal>(TSignal signal)
        {
            var declaration = GetDeclaration(typeof(TSignal), null);
            if (declaration != null)
            {
                FireDeclaration(declaration, signal);
            }
        }

        public void TryFire(object signal)
        {
            var declaration = GetDeclaration(signal.GetType(), null);
            if (declaration != null)
            {
                FireDeclaration(declaration, signal);
            }
        }

        public void Subscribe<TSignal>(Action<TSignal> callback)
        {
            SubscribeInternal(typeof(TSignal), null, callback, signal => callback((TSignal)signal));
        }

        public void Subscribe<TSignal>(Action callback)
        {
            SubscribeInternal(typeof(TSignal), null, callback, signal => callback());
        }

        public void Subscribe(Type signalType, Action<object> callback)
        {
            SubscribeInternal(signalType, null, callback, callback);
        }

        public void Unsubscribe<TSignal>(Action<TSignal> callback)
        {
            UnsubscribeInternal(typeof(TSignal), null, callback, true);
        }

        public void Unsubscribe<TSignal>(Action callback)
        {
            UnsubscribeInternal(typeof(TSignal), null, callback, true);
        }

        public void Unsubscribe(Type signalType, Action<object> callback)
        {
            UnsubscribeInternal(signalType, null, callback, true);
        }

        public void TryUnsubscribe<TSignal>(Action<TSignal> callback)
        {
            UnsubscribeInternal(typeof(TSignal), null, callback, false);
        }

        public void TryUnsubscribe<TSignal>(Action callback)
        {
            UnsubscribeInternal(typeof(TSignal), null, callback, false);
        }

        public void TryUnsubscribe(Type signalType, Action<object> callback)
        {
            UnsubscribeInternal(signalType, null, callback, false);
        }

        /// <summary>The signal as an observable: each subscription is a bus subscription until disposed.</summary>
        public IObservable<TSignal> GetStream<TSignal>()
        {
            RequireDeclaration(typeof(TSignal), null);
            return new SignalStream<TSignal>(this);
        }

        /// <summary>
        /// Ends every subscription. As Zenject, they stay listed: an Unsubscribe from an OnDestroy that runs after this
        /// (the context's kernel is destroyed with its game object) still finds its own.
        /// </summary>
        public void LateDispose()
        {
            foreach (var subscription in _subscriptions.Values)
            {
                subscription.Active = false;
                subscription.Declaration.Subscriptions.Remove(subscription);
            }
        }

        private void SubscribeInternal(Type signalType, object identifier, object token, Action<object> callback)
        {
            var key = (signalType, identifier, token);
            if (_subscriptions.ContainsKey(key))
            {
                throw new ZenjectException($"Tried subscribing to the same signal '{signalType.Name}' with the same callback on Zenject.SignalBus");
            }
            var declaration = RequireDeclaration(signalType, identifier);
            var subscription = new SignalSubscription { Token = token, Callback = callback, Declaration = declaration };
            _subscriptions.Add(key, subscription);
            declaration.Subscriptions.Add(subscription);
        }

        private void UnsubscribeInternal(Type signalType, object identifier, object token, bool throwIfMissing)
        {
            var key = (signalType, identifier, token);
            if (_subscriptions.TryGetValue(key, out var subscription))
            {
                _subscriptions.Remove(key);
                subscription.Active = false;
                subscription.Declaration.Subscriptions.Remove(subscription);
            }
            else if (throwIfMissing)
            {
                throw new ZenjectException($"Called unsubscribe for signal '{signalType.Name}' but could not find corresponding subscribe. If this is intentional, call TryUnsubscribe instead.");
            }
        }

        /// <summary>Fires to the signal's subscribers and to those of its declared base signals.</summary>
        private void FireDeclaration(SignalDeclaration declaration, object signal)
        {
            var bases = declaration.BaseSignalTypes
                .Select(type => GetDeclaration(type, null))
                .Where(baseDeclaration => baseDeclaration != null)
                .ToList();
            if (bases.Count == 0 || declaration.Subscriptions.Count > 0 || bases.All(b => b.Subscriptions.Count == 0))
            {
                declaration.Fire(signal);
            }
            foreach (var baseDeclaration in bases.Where(b => b.Subscriptions.Count > 0))
            {
                baseDeclaration.Fire(signal);
            }
        }

        private SignalDeclaration RequireDeclaration(Type signalType, object identifier)
        {
            var declaration = GetDeclaration(signalType, identifier);
            if (declaration == null)
            {
                throw new ZenjectException($"Fired undeclared signal '{signalType}'!");
            }
            return declaration;
        }

        private SignalDeclaration GetDeclaration(Type signalType, object identifier)
        {
            var context = new InjectContext(_container, typeof(SignalDeclaration)) { SourceType = InjectSources.Local };
            foreach (SignalDeclaration declaration in _container.ResolveAll(context))
            {
                if (declaration.SignalType == signalType && Equals(declaration.Identifier, identifier))
                {
                    return declaration;
                }
            }
            return _parentBus?.GetDeclaration(signalType, identifier);
        }

        private class SignalStream<TSignal> : IObservable<TSignal>
        {
            private readonly SignalBus _bus;

            public SignalStream(SignalBus bus)
            {
                _bus = bus;
            }

            public IDisposable Subscribe(IObserver<TSignal> observer)
            {
                Action<TSignal> callback = observer.OnNext;
                _bus.Subscribe(callback);
                return new Unsubscriber(() => _bus.TryUnsubscribe(callback));
            }
        }

        private class Unsubscriber : IDisposable
        {
            private Action _dispose;

            public Unsubscriber(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                _dispose?.Invoke();
                _dispose = null;
            }
        }
    }

    /// <summary>Installs a SignalBus in the container and in every sub-container made from it.</summary>
    public class SignalBusInstaller : Installer<SignalBusInstaller>
    {
        public override void InstallBindings()
        {
            BindBus(Container);
            Container.AddSubContainerBinding(BindBus);
        }

        private static void BindBus(DiContainer container)
        {
            if (!container.HasLocalBinding(typeof(SignalBus)))
            {
                container.BindInterfacesAndSelfTo<SignalBus>().AsSingle();
            }
        }
    }

    /// <summary>A BindSignal handler: subscribes when the container starts, unsubscribes when it is disposed.</summary>
    public class SignalCallbackWrapper : IDisposable
    {
        private readonly SignalBus _bus;
        private readonly Type _signalType;
        private readonly Action<object> _callback;

        public SignalCallbackWrapper(SignalBus bus, Type signalType, Action<object> callback)
        {
            _bus = bus;
            _signalType = signalType;
            _callback = callback;
            _bus.Subscribe(signalType, callback);
        }

        public void Dispose()
        {
            _bus.TryUnsubscribe(_signalType, _callback);
        }
    }

    public class BindSignalToBinder<TSignal>
    {
        private readonly DiContainer _container;

        public BindSignalToBinder(DiContainer container)
        {
            _container = container;
        }

        public BindingBuilder ToMethod(Action<TSignal> callback)
        {
            return Register((container, signal) => callback((TSignal)signal));
        }

        public BindingBuilder ToMethod(Action callback)
        {
            return Register((container, signal) => callback());
        }

        public BindSignalFromBinder<TObject> ToMethod<TObject>(Action<TObject, TSignal> handler)
        {
            var from = new BindSignalFromBinder<TObject>();
            Register((container, signal) =>
            {
                foreach (var obj in from.GetObjects(container))
                {
                    handler(obj, (TSignal)signal);
                }
            });
            return from;
        }

        public BindSignalFromBinder<TObject> ToMethod<TObject>(Func<TObject, Action<TSignal>> handlerGetter)
        {
            return ToMethod<TObject>((obj, signal) => handlerGetter(obj)(signal));
        }

        public BindSignalFromBinder<TObject> ToMethod<TObject>(Func<TObject, Action> handlerGetter)
        {
            return ToMethod<TObject>((obj, signal) => handlerGetter(obj)());
        }

        private BindingBuilder Register(Action<DiContainer, object> handler)
        {
            var container = _container;
            return container.Bind(typeof(SignalCallbackWrapper), typeof(IDisposable))
                .FromMethodUntyped(context => new SignalCallbackWrapper(
                    container.Resolve<SignalBus>(), typeof(TSignal), signal => handler(container, signal)))
                .AsCached()
                .NonLazy();
        }
    }

    /// <summary>Where the object of a BindSignal handler comes from, looked up at every fire.</summary>
    public class BindSignalFromBinder<TObject>
    {
        private Func<DiContainer, IEnumerable<TObject>> _getObjects = container => new[] { container.Resolve<TObject>() };

        internal IEnumerable<TObject> GetObjects(DiContainer container)
        {
            return _getObjects(container);
        }

        /// <summary>A new object for every fired signal.</summary>
        public void FromNew()
        {
            // Here each fire instantiates a fresh TObject, and the method returns nothing.
            // Zenject's FromNew instead binds the object AsCached, so one instance serves every
            // fire, and it returns a binder for further calls.
            _getObjects = container => new[] { container.Instantiate<TObject>() };
        }

        public void FromResolve()
        {
            _getObjects = container => new[] { container.Resolve<TObject>() };
        }

        public void FromResolveAll()
        {
            _getObjects = container => container.ResolveAll<TObject>();
        }

        public void FromInstance(TObject instance)
        {
            _getObjects = container => new[] { instance };
        }
    }

    public static class SignalExtensions
    {
        public static DeclareSignalBinder DeclareSignal<TSignal>(this DiContainer container)
        {
            return container.DeclareSignal(typeof(TSignal));
        }

        /// <summary>Declares TSignal so that subscribers of the (separately declared) TBase receive it too.</summary>
        public static DeclareSignalBinder DeclareSignal<TSignal, TBase>(this DiContainer container) where TSignal : TBase
        {
            var binder = container.DeclareSignal(typeof(TSignal));
            binder.Declaration.BaseSignalTypes.Add(typeof(TBase));
            return binder;
        }

        public static DeclareSignalBinder DeclareSignal(this DiContainer container, Type signalType)
        {
            var declaration = new SignalDeclaration(signalType, null);
            container.Bind<SignalDeclaration>().FromMethod(_ => declaration);
            return new DeclareSignalBinder(declaration);
        }

        public static BindSignalToBinder<TSignal> BindSignal<TSignal>(this DiContainer container)
        {
            return new BindSignalToBinder<TSignal>(container);
        }
    }
}

// Stand-in for Zenject (dependency injection for Unity): bindings and the fluent binder chain (To, From..., As..., WithId, When, NonLazy).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
    public enum ScopeTypes
    {
        Unset,
        Transient,
        Singleton,
        Cached,
    }

    /// <summary>
    /// One binding statement. The binder chain fills it in after Bind() returns, so the container
    /// reads it at lookup time (identifier, condition, scope...).
    /// </summary>
    public class BindInfo
    {
        public readonly List<Type> ContractTypes = new List<Type>();
        public Type ConcreteType;
        public object Identifier;
        public ScopeTypes Scope;
        public readonly List<object> Arguments = new List<object>();
        public Func<InjectContext, bool> Condition;
        public bool NonLazy;

        /// <summary>Builds the instance; null means "new up the concrete type" (FromNew).</summary>
        public Func<InjectContext, Type, object> Creator;

        /// <summary>True for FromInstance: the same object is returned whatever the scope.</summary>
        public bool IsInstance;
    }

    /// <summary>Turns a BindInfo into instances, caching them as its scope asks.</summary>
    internal class BindingProvider
    {
        private readonly Dictionary<Type, object> _cache = new Dictionary<Type, object>();
        private readonly HashSet<Type> _constructing = new HashSet<Type>();

        public BindingProvider(DiContainer container, BindInfo info)
        {
            Container = container;
            Info = info;
        }

        public DiContainer Container { get; }
        public BindInfo Info { get; }

        private bool IsCached
        {
            get { return Info.IsInstance || Info.Scope == ScopeTypes.Singleton || Info.Scope == ScopeTypes.Cached; }
        }

        public object GetInstance(InjectContext context, Type contractType)
        {
            var concreteType = Info.ConcreteType ?? contractType;
            // A method-built binding caches one object for all its contracts; FromNew caches per concrete type.
            var cacheKey = Info.Creator != null ? typeof(void) : concreteType;

            if (IsCached && _cache.TryGetValue(cacheKey, out var cached))
            {
                return cached;
            }

            if (!_constructing.Add(cacheKey))
            {
                throw new ZenjectException($"Circular dependency while building '{concreteType}'");
            }

            try
            {
                if (Info.Creator != null)
                {
                    var instance = Info.Creator(context, concreteType);
                    if (IsCached)
                    {
                        _cache[cacheKey] = instance;
                    }
                    return instance;
                }

                // The instance is cached before its members are injected, so singletons whose
                // fields refer to each other can be built.
                return Container.InstantiateInternal(concreteType, Info.Arguments, context, instance =>
                {
                    _constructing.Remove(cacheKey);
                    if (IsCached)
                    {
                        _cache[cacheKey] = instance;
                    }
                });
            }
            finally
            {
                _constructing.Remove(cacheKey);
            }
        }
    }

    /// <summary>
    /// The binder returned by Bind(): every step of the chain is available on it, and TConcrete
    /// types the lambdas of the From... methods.
    /// </summary>
    public class BindingBuilder
    {
        public BindingBuilder(DiContainer container, BindInfo info)
        {
            Container = container;
            Info = info;
        }

        protected DiContainer Container { get; }
        public BindInfo Info { get; }

        public BindingBuilder To(Type concreteType)
        {
            Info.ConcreteType = concreteType;
            return this;
        }

        public BindingBuilder<TConcrete> To<TConcrete>()
        {
            Info.ConcreteType = typeof(TConcrete);
            return new BindingBuilder<TConcrete>(Container, Info);
        }

        public BindingBuilder ToSelf()
        {
            Info.ConcreteType = null;
            return this;
        }

        public BindingBuilder FromNew()
        {
            Info.Creator = null;
            return this;
        }

        public BindingBuilder FromInstance(object instance)
        {
            Info.IsInstance = true;
            Container.QueueForInject(instance);
            var owner = Container;
            Info.Creator = (context, type) =>
            {
                owner.LazyInject(instance);
                return instance;
            };
            return this;
        }

        public BindingBuilder FromMethod<TConcrete>(Func<InjectContext, TConcrete> method)
        {
            Info.Creator = (context, type) => method(context);
            return this;
        }

        public BindingBuilder FromMethodUntyped(Func<InjectContext, object> method)
        {
            Info.Creator = (context, type) => method(context);
            return this;
        }

        public BindingBuilder FromResolve()
        {
            return FromResolve(null);
        }

        public BindingBuilder FromResolve(object subIdentifier)
        {
            var owner = Container;
            Info.Creator = (context, type) => owner.ResolveId(type, subIdentifier);
            return this;
        }

        public BindingBuilder FromResolveGetter<TObj, TResult>(Func<TObj, TResult> getter)
        {
            var owner = Container;
            Info.Creator = (context, type) => getter(owner.Resolve<TObj>());
            return this;
        }

        public BindingBuilder AsSingle()
        {
            Info.Scope = ScopeTypes.Singleton;
            return this;
        }

        public BindingBuilder AsCached()
        {
            Info.Scope = ScopeTypes.Cached;
            return this;
        }

        public BindingBuilder AsTransient()
        {
            Info.Scope = ScopeTypes.Transient;
            return this;
        }

        public BindingBuilder WithId(object identifier)
        {
            Info.Identifier = identifier;
            return this;
        }

        public BindingBuilder WithArguments(params object[] arguments)
        {
            Info.Arguments.AddRange(arguments);
            return this;
        }

        /// <summary>One argument, as Zenject's generic overload takes it: an array given alone stays one argument.</summary>
        public BindingBuilder WithArguments<TParam1>(TParam1 param1)
        {
            Info.Arguments.Add(param1);
            return this;
        }

        public BindingBuilder When(Func<InjectContext, bool> condition)
        {
            Info.Condition = condition;
            return this;
        }

        public BindingBuilder WhenInjectedInto<T>()
        {
            return WhenInjectedInto(typeof(T));
        }

        public BindingBuilder WhenInjectedInto(params Type[] targets)
        {
            Info.Condition = context => context.ObjectType != null
                && targets.Any(target => target.IsAssignableFrom(context.ObjectType));
            return this;
        }

        /// <summary>Makes the same binding in every sub-container created later, each with its own instances.</summary>
        public BindingBuilder CopyIntoAllSubContainers()
        {
            var info = Info;
            Container.AddSubContainerBinding(subContainer => subContainer.AddBinding(info));
            return this;
        }

        public BindingBuilder NonLazy()
        {
            Info.NonLazy = true;
            Container.OnNonLazyMarked(Info);
            return this;
        }
    }

    public class BindingBuilder<TConcrete> : BindingBuilder
    {
        public BindingBuilder(DiContainer container, BindInfo info) : base(container, info)
        {
        }

        public BindingBuilder FromMethod(Func<InjectContext, TConcrete> method)
        {
            return FromMethod<TConcrete>(method);
        }

        public BindingBuilder FromInstance(TConcrete instance)
        {
            return base.FromInstance(instance);
        }

        public BindingBuilder FromResolveGetter<TObj>(Func<TObj, TConcrete> getter)
        {
            return FromResolveGetter<TObj, TConcrete>(getter);
        }
    }
}

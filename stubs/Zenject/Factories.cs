// Stand-in for Zenject (dependency injection for Unity): IFactory, PlaceholderFactory, BindFactory and BindIFactory.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public interface IFactory
    {
    }

    public interface IFactory<TValue> : IFactory
    {
        TValue Create();
    }

    public interface IFactory<TParam1, TValue> : IFactory
    {
        TValue Create(TParam1 param);
    }

    public interface IFactory<TParam1, TParam2, TValue> : IFactory
    {
        TValue Create(TParam1 param1, TParam2 param2);
    }

    public interface IFactory<TParam1, TParam2, TParam3, TValue> : IFactory
    {
        TValue Create(TParam1 param1, TParam2 param2, TParam3 param3);
    }

    public interface IFactory<TParam1, TParam2, TParam3, TParam4, TValue> : IFactory
    {
        TValue Create(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4);
    }

    public interface IPlaceholderFactory : IFactory
    {
    }

    /// <summary>How a bound factory builds its objects; passed to the factory when it is built.</summary>
    public class FactoryCreateMethod
    {
        public FactoryCreateMethod(Func<object[], object> create)
        {
            Create = create;
        }

        public Func<object[], object> Create { get; }
    }

    /// <summary>A factory whose Create is bound with Container.BindFactory; the arguments reach the new object by type.</summary>
    public abstract class PlaceholderFactoryBase<TValue> : IPlaceholderFactory
    {
        private FactoryCreateMethod _createMethod;

        [Inject]
        private void Construct(FactoryCreateMethod createMethod)
        {
            _createMethod = createMethod;
        }

        protected TValue CreateInternal(params object[] args)
        {
            return (TValue)_createMethod.Create(args);
        }
    }

    public class PlaceholderFactory<TValue> : PlaceholderFactoryBase<TValue>, IFactory<TValue>
    {
        public virtual TValue Create()
        {
            return CreateInternal();
        }
    }

    public class PlaceholderFactory<TParam1, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TValue>
    {
        public virtual TValue Create(TParam1 param)
        {
            return CreateInternal(param);
        }
    }

    public class PlaceholderFactory<TParam1, TParam2, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TParam2, TValue>
    {
        public virtual TValue Create(TParam1 param1, TParam2 param2)
        {
            return CreateInternal(param1, param2);
        }
    }

    public class PlaceholderFactory<TParam1, TParam2, TParam3, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TParam2, TParam3, TValue>
    {
        public virtual TValue Create(TParam1 param1, TParam2 param2, TParam3 param3)
        {
            return CreateInternal(param1, param2, param3);
        }
    }

    /// <summary>The IFactory given by BindIFactory.</summary>
    internal class BoundFactory<TValue> : IFactory<TValue>
    {
        private readonly FactoryCreateMethod _createMethod;

        public BoundFactory(FactoryCreateMethod createMethod)
        {
            _createMethod = createMethod;
        }

        public TValue Create()
        {
            return (TValue)_createMethod.Create(new object[0]);
        }
    }

    /// <summary>
    /// Says what a bound factory creates (To, FromNew, FromMethod); the scope methods apply to the
    /// factory object itself, which always creates a new value.
    /// </summary>
    public class FactoryBinder<TContract>
    {
        private readonly DiContainer _container;
        private Type _concreteType = typeof(TContract);
        private Func<DiContainer, object[], object> _method;

        internal FactoryBinder(DiContainer container)
        {
            _container = container;
        }

        internal BindingBuilder FactoryBinding { get; set; }

        internal FactoryCreateMethod MakeCreateMethod()
        {
            var container = _container;
            return new FactoryCreateMethod(args => _method != null
                ? _method(container, args)
                : container.Instantiate(_concreteType, args));
        }

        public FactoryBinder<TContract> To<TConcrete>() where TConcrete : TContract
        {
            _concreteType = typeof(TConcrete);
            return this;
        }

        public FactoryBinder<TContract> FromNew()
        {
            _method = null;
            return this;
        }

        public FactoryBinder<TContract> FromMethod(Func<DiContainer, TContract> method)
        {
            // The args are dropped here, so a method given to a factory with parameters never sees
            // the values passed to Create, and only one FromMethod form exists for every factory.
            // In Zenject, FromMethod on a factory with parameters takes a delegate that receives
            // them as well, such as Func<DiContainer, TParam1, TContract> for one parameter.
            _method = (container, args) => method(container);
            return this;
        }

        public FactoryBinder<TContract> WithId(object identifier)
        {
            FactoryBinding.WithId(identifier);
            return this;
        }

        public FactoryBinder<TContract> When(Func<InjectContext, bool> condition)
        {
            FactoryBinding.When(condition);
            return this;
        }

        public FactoryBinder<TContract> WhenInjectedInto<T>()
        {
            FactoryBinding.WhenInjectedInto<T>();
            return this;
        }

        public FactoryBinder<TContract> AsSingle()
        {
            FactoryBinding.AsSingle();
            return this;
        }

        public FactoryBinder<TContract> AsCached()
        {
            FactoryBinding.AsCached();
            return this;
        }

        public FactoryBinder<TContract> AsTransient()
        {
            FactoryBinding.AsTransient();
            return this;
        }

        public FactoryBinder<TContract> NonLazy()
        {
            FactoryBinding.NonLazy();
            return this;
        }
    }

    public static class FactoryExtensions
    {
        public static FactoryBinder<TValue> BindFactory<TValue, TFactory>(this DiContainer container)
            where TFactory : PlaceholderFactoryBase<TValue>
        {
            return BindPlaceholder<TValue, TFactory>(container);
        }

        public static FactoryBinder<TValue> BindFactory<TParam1, TValue, TFactory>(this DiContainer container)
            where TFactory : PlaceholderFactory<TParam1, TValue>
        {
            return BindPlaceholder<TValue, TFactory>(container);
        }

        public static FactoryBinder<TValue> BindFactory<TParam1, TParam2, TValue, TFactory>(this DiContainer container)
            where TFactory : PlaceholderFactory<TParam1, TParam2, TValue>
        {
            return BindPlaceholder<TValue, TFactory>(container);
        }

        public static FactoryBinder<TContract> BindIFactory<TContract>(this DiContainer container)
        {
            var binder = new FactoryBinder<TContract>(container);
            binder.FactoryBinding = container.Bind<IFactory<TContract>>()
                .FromMethodUntyped(context => new BoundFactory<TContract>(binder.MakeCreateMethod()))
                .AsCached();
            return binder;
        }

        private static FactoryBinder<TValue> BindPlaceholder<TValue, TFactory>(DiContainer container)
        {
            var binder = new FactoryBinder<TValue>(container);
            binder.FactoryBinding = container.Bind<TFactory>()
                .FromMethodUntyped(context => container.Instantiate<TFactory>(new object[] { binder.MakeCreateMethod() }))
                .AsCached();
            return binder;
        }
    }
}

// Stand-in for Zenject (dependency injection for Unity): DiContainer and IInstantiator (bind, resolve, inject, instantiate, sub-containers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Zenject
{
    /// <summary>Builds objects and prefabs, filling their dependencies from a container.</summary>
    public interface IInstantiator
    {
        T Instantiate<T>();
        T Instantiate<T>(IEnumerable<object> extraArgs);
        T Instantiate<T>(params object[] extraArgs);
        object Instantiate(Type concreteType);
        object Instantiate(Type concreteType, IEnumerable<object> extraArgs);
        object Instantiate(Type concreteType, params object[] extraArgs);

        GameObject InstantiatePrefab(UnityEngine.Object prefab);
        GameObject InstantiatePrefab(UnityEngine.Object prefab, Transform parentTransform);
        GameObject InstantiatePrefab(UnityEngine.Object prefab, Vector3 position, Quaternion rotation, Transform parentTransform);

        T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab);
        T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, IEnumerable<object> extraArgs);
        T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Transform parentTransform);
        T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Transform parentTransform, IEnumerable<object> extraArgs);

        T InstantiateComponent<T>(GameObject gameObject) where T : Component;
        T InstantiateComponent<T>(GameObject gameObject, IEnumerable<object> extraArgs) where T : Component;
        Component InstantiateComponent(Type componentType, GameObject gameObject);
        Component InstantiateComponent(Type componentType, GameObject gameObject, IEnumerable<object> extraArgs);

        T InstantiateComponentOnNewGameObject<T>() where T : Component;
        T InstantiateComponentOnNewGameObject<T>(string gameObjectName) where T : Component;

        GameObject CreateEmptyGameObject(string name);
    }

    public class DiContainer : IInstantiator
    {
        private readonly DiContainer _parent;
        private readonly Dictionary<Type, List<BindingProvider>> _providers = new Dictionary<Type, List<BindingProvider>>();
        private readonly List<BindingProvider> _allProviders = new List<BindingProvider>();
        private readonly List<object> _injectQueue = new List<object>();
        private readonly HashSet<object> _pendingInjects = new HashSet<object>(ReferenceEqualityComparer.Instance);
        private readonly List<Action<DiContainer>> _subContainerBindings = new List<Action<DiContainer>>();
        private readonly List<KeyValuePair<Type, int>> _executionOrders = new List<KeyValuePair<Type, int>>();
        private bool _hasResolvedRoots;

        public DiContainer() : this(null)
        {
        }

        public DiContainer(DiContainer parentContainer)
        {
            _parent = parentContainer;

            // Every container answers for itself.
            var self = new BindInfo { IsInstance = true };
            self.ContractTypes.Add(typeof(DiContainer));
            self.ContractTypes.Add(typeof(IInstantiator));
            self.Creator = (context, type) => this;
            AddBinding(self);

            // Bindings marked CopyIntoAllSubContainers are made again in every descendant.
            foreach (var ancestor in AncestorContainers.Reverse())
            {
                foreach (var copy in ancestor._subContainerBindings)
                {
                    copy(this);
                }
            }
        }

        /// <summary>The transform new game objects are put under (null means the scene root).</summary>
        public Transform DefaultParent { get; set; }

        public DiContainer[] ParentContainers
        {
            get { return _parent == null ? new DiContainer[0] : new[] { _parent }; }
        }

        public IEnumerable<DiContainer> AncestorContainers
        {
            get
            {
                for (var container = _parent; container != null; container = container._parent)
                {
                    yield return container;
                }
            }
        }

        public bool HasResolvedRoots
        {
            get { return _hasResolvedRoots; }
        }

        public DiContainer CreateSubContainer()
        {
            return new DiContainer(this) { DefaultParent = DefaultParent };
        }

        // ------------------------------------------------------------------ binding

        public BindingBuilder<TContract> Bind<TContract>()
        {
            return new BindingBuilder<TContract>(this, NewBinding(typeof(TContract)));
        }

        public BindingBuilder<TContract> Bind<TContract, TContract2>()
        {
            return new BindingBuilder<TContract>(this, NewBinding(typeof(TContract), typeof(TContract2)));
        }

        public BindingBuilder<TContract> Bind<TContract, TContract2, TContract3>()
        {
            return new BindingBuilder<TContract>(this, NewBinding(typeof(TContract), typeof(TContract2), typeof(TContract3)));
        }

        public BindingBuilder Bind(params Type[] contractTypes)
        {
            return new BindingBuilder(this, NewBinding(contractTypes));
        }

        public BindingBuilder<TConcrete> BindInterfacesTo<TConcrete>()
        {
            var builder = new BindingBuilder<TConcrete>(this, NewBinding(typeof(TConcrete).GetInterfaces()));
            builder.Info.ConcreteType = typeof(TConcrete);
            return builder;
        }

        public BindingBuilder BindInterfacesTo(Type concreteType)
        {
            var builder = new BindingBuilder(this, NewBinding(concreteType.GetInterfaces()));
            builder.Info.ConcreteType = concreteType;
            return builder;
        }

        public BindingBuilder<TConcrete> BindInterfacesAndSelfTo<TConcrete>()
        {
            var contracts = typeof(TConcrete).GetInterfaces().Concat(new[] { typeof(TConcrete) }).ToArray();
            var builder = new BindingBuilder<TConcrete>(this, NewBinding(contracts));
            builder.Info.ConcreteType = typeof(TConcrete);
            return builder;
        }

        public BindingBuilder BindInterfacesAndSelfTo(Type concreteType)
        {
            var contracts = concreteType.GetInterfaces().Concat(new[] { concreteType }).ToArray();
            var builder = new BindingBuilder(this, NewBinding(contracts));
            builder.Info.ConcreteType = concreteType;
            return builder;
        }

        public BindingBuilder BindInstance<TContract>(TContract instance)
        {
            return Bind<TContract>().FromInstance(instance);
        }

        public void BindInstances(params object[] instances)
        {
            foreach (var instance in instances)
            {
                Bind(instance.GetType()).FromInstance(instance);
            }
        }

        public BindingBuilder<TContract> Rebind<TContract>()
        {
            Unbind<TContract>();
            return Bind<TContract>();
        }

        public bool Unbind<TContract>()
        {
            return UnbindId(typeof(TContract), null);
        }

        public bool Unbind(Type contractType)
        {
            return UnbindId(contractType, null);
        }

        public bool UnbindId<TContract>(object identifier)
        {
            return UnbindId(typeof(TContract), identifier);
        }

        public bool UnbindId(Type contractType, object identifier)
        {
            if (!_providers.TryGetValue(contractType, out var list))
            {
                return false;
            }
            return list.RemoveAll(p => Equals(p.Info.Identifier, identifier)) > 0;
        }

        public void UnbindAll()
        {
            _providers.Clear();
            _allProviders.Clear();
        }

        public bool HasBinding<TContract>()
        {
            return HasBinding(new InjectContext(this, typeof(TContract)));
        }

        public bool HasBinding(InjectContext context)
        {
            return FindProviders(context).Any();
        }

        public void Install<TInstaller>() where TInstaller : InstallerBase
        {
            Install<TInstaller>(new object[0]);
        }

        /// <summary>Builds the installer (the arguments go to its constructor by type) and runs it.</summary>
        public void Install<TInstaller>(params object[] extraArgs) where TInstaller : InstallerBase
        {
            Instantiate<TInstaller>((IEnumerable<object>)extraArgs).InstallBindings();
        }

        private BindInfo NewBinding(params Type[] contractTypes)
        {
            var info = new BindInfo();
            info.ContractTypes.AddRange(contractTypes);
            AddBinding(info);
            return info;
        }

        internal void AddBinding(BindInfo info)
        {
            var provider = new BindingProvider(this, info);
            _allProviders.Add(provider);
            foreach (var contract in info.ContractTypes)
            {
                if (!_providers.TryGetValue(contract, out var list))
                {
                    list = new List<BindingProvider>();
                    _providers[contract] = list;
                }
                list.Add(provider);
            }
        }

        internal void OnNonLazyMarked(BindInfo info)
        {
            // After the container has started, a new non-lazy binding is built at once.
            if (_hasResolvedRoots)
            {
                ResolveNonLazy(_allProviders.Where(p => p.Info == info).ToList());
            }
        }

        /// <summary>Makes the same binding again in every sub-container created from now on.</summary>
        public void AddSubContainerBinding(Action<DiContainer> bind)
        {
            _subContainerBindings.Add(bind);
        }

        /// <summary>Orders the kernel's Initialize, Tick and Dispose calls: lower orders run first (default 0).</summary>
        public void BindExecutionOrder<T>(int order)
        {
            BindExecutionOrder(typeof(T), order);
        }

        public void BindExecutionOrder(Type type, int order)
        {
            _executionOrders.Add(new KeyValuePair<Type, int>(type, order));
        }

        internal int GetExecutionOrder(object instance)
        {
            foreach (var pair in _executionOrders)
            {
                if (pair.Key.IsInstanceOfType(instance))
                {
                    return pair.Value;
                }
            }
            return 0;
        }

        internal bool HasLocalBinding(Type contractType)
        {
            return _providers.TryGetValue(contractType, out var list) && list.Count > 0;
        }

        // ------------------------------------------------------------------ start-up

        /// <summary>Injects everything queued for injection, then builds the non-lazy bindings.</summary>
        public void ResolveRoots()
        {
            FlushInjectQueue();
            _hasResolvedRoots = true;
            ResolveNonLazy(_allProviders.Where(p => p.Info.NonLazy).ToList());
            FlushInjectQueue();
        }

        private void ResolveNonLazy(List<BindingProvider> providers)
        {
            foreach (var provider in providers)
            {
                var contract = provider.Info.ContractTypes.FirstOrDefault(c =>
                    _providers.TryGetValue(c, out var list) && list.Contains(provider));
                if (contract != null)
                {
                    provider.GetInstance(new InjectContext(this, contract, provider.Info.Identifier), contract);
                }
            }
        }

        /// <summary>Injects the object when the container starts (or at once if it already has).</summary>
        public void QueueForInject(object instance)
        {
            if (!NeedsInjection(instance) || !_pendingInjects.Add(instance))
            {
                return;
            }
            _injectQueue.Add(instance);
            if (_hasResolvedRoots)
            {
                FlushInjectQueue();
            }
        }

        /// <summary>Injects a queued object now, if it has not been injected yet.</summary>
        public void LazyInject(object instance)
        {
            if (instance != null && _pendingInjects.Remove(instance))
            {
                _injectQueue.Remove(instance);
                Inject(instance);
            }
        }

        public void FlushInjectQueue()
        {
            while (_injectQueue.Count > 0)
            {
                var instance = _injectQueue[0];
                _injectQueue.RemoveAt(0);
                if (_pendingInjects.Remove(instance))
                {
                    Inject(instance);
                }
            }
        }

        private static bool NeedsInjection(object instance)
        {
            if (instance == null || instance is DiContainer)
            {
                return false;
            }
            var type = instance.GetType();
            return !type.IsPrimitive && !type.IsEnum && type != typeof(string) && !(instance is Delegate);
        }

        // ------------------------------------------------------------------ resolving

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            return Resolve(new InjectContext(this, contractType));
        }

        public TContract ResolveId<TContract>(object identifier)
        {
            return (TContract)ResolveId(typeof(TContract), identifier);
        }

        public object ResolveId(Type contractType, object identifier)
        {
            return Resolve(new InjectContext(this, contractType, identifier));
        }

        public TContract TryResolve<TContract>() where TContract : class
        {
            return (TContract)TryResolve(typeof(TContract));
        }

        public object TryResolve(Type contractType)
        {
            return Resolve(new InjectContext(this, contractType, null, true));
        }

        public TContract TryResolveId<TContract>(object identifier) where TContract : class
        {
            return (TContract)Resolve(new InjectContext(this, typeof(TContract), identifier, true));
        }

        public List<TContract> ResolveAll<TContract>()
        {
            return ResolveAll(new InjectContext(this, typeof(TContract))).Cast<TContract>().ToList();
        }

        public IList ResolveAll(Type contractType)
        {
            return ResolveAll(new InjectContext(this, contractType)).ToList();
        }

        /// <summary>Resolves one value; a missing binding gives the default for an optional context.</summary>
        public object Resolve(InjectContext context)
        {
            var matches = FindProviders(context).ToList();

            if (matches.Count == 0)
            {
                var elementType = CollectionElementType(context.MemberType);
                if (elementType != null)
                {
                    var sub = context.CreateSubContext(elementType, context.Identifier);
                    sub.ObjectType = context.ObjectType;
                    sub.SourceType = context.SourceType;
                    sub.Container = context.Container;
                    return MakeCollection(context.MemberType, elementType, ResolveAll(sub));
                }

                if (context.Optional)
                {
                    return null;
                }
                throw new ZenjectException($"Unable to resolve '{context.MemberType}'"
                    + (context.Identifier != null ? $" with ID '{context.Identifier}'" : "")
                    + (context.ObjectType != null ? $" while building '{context.ObjectType}'" : ""));
            }

            // The closest container wins; among its matches a conditional binding is preferred.
            var closest = matches.Where(m => m.Depth == matches[0].Depth).ToList();
            if (closest.Count > 1)
            {
                var conditional = closest.Where(m => m.Provider.Info.Condition != null).ToList();
                if (conditional.Count > 0)
                {
                    closest = conditional;
                }
            }
            if (closest.Count > 1)
            {
                throw new ZenjectException($"Found multiple matches when only one was expected for type '{context.MemberType}'"
                    + (context.ObjectType != null ? $" while building '{context.ObjectType}'" : ""));
            }

            return closest[0].Provider.GetInstance(context, context.MemberType);
        }

        /// <summary>Resolves every match, from this container and (for InjectSources.Any) its ancestors.</summary>
        public IEnumerable<object> ResolveAll(InjectContext context)
        {
            var results = new List<object>();
            foreach (var match in FindProviders(context).ToList())
            {
                results.Add(match.Provider.GetInstance(context, context.MemberType));
            }
            return results;
        }

        private struct ProviderMatch
        {
            public BindingProvider Provider;
            public int Depth;
        }

        private IEnumerable<ProviderMatch> FindProviders(InjectContext context)
        {
            var depth = 0;
            for (var container = this; container != null; container = container._parent, depth++)
            {
                var sources = context.SourceType;
                if ((sources == InjectSources.Local && depth > 0)
                    || ((sources == InjectSources.Parent || sources == InjectSources.AnyParent) && depth == 0)
                    || (sources == InjectSources.Parent && depth > 1))
                {
                    continue;
                }

                if (!container._providers.TryGetValue(context.MemberType, out var list))
                {
                    continue;
                }

                foreach (var provider in list.ToList())
                {
                    if (!Equals(provider.Info.Identifier, context.Identifier))
                    {
                        continue;
                    }
                    if (provider.Info.Condition != null && !provider.Info.Condition(context))
                    {
                        continue;
                    }
                    yield return new ProviderMatch { Provider = provider, Depth = depth };
                }
            }
        }

        private static Type CollectionElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>)
                    || definition == typeof(IReadOnlyList<>) || definition == typeof(ICollection<>) || definition == typeof(IReadOnlyCollection<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }
            return null;
        }

        private static object MakeCollection(Type collectionType, Type elementType, IEnumerable<object> items)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var item in items)
            {
                list.Add(item);
            }
            if (collectionType.IsArray)
            {
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return list;
        }

        // ------------------------------------------------------------------ injecting

        public void Inject(object injectable)
        {
            Inject(injectable, new object[0]);
        }

        /// <summary>Fills the [Inject] fields, properties and methods of an existing object; extra arguments are matched by type first.</summary>
        public void Inject(object injectable, IEnumerable<object> extraArgs)
        {
            var args = extraArgs.Where(a => a != null).ToList();
            var context = new InjectContext(this, injectable.GetType()) { ObjectInstance = injectable };
            // Extra arguments that fit no member are dropped without notice. Zenject throws for
            // any extra arguments left unused after an inject or instantiate.
            InjectMembers(injectable, injectable.GetType(), args, context);
        }

        /// <summary>Injects every MonoBehaviour under the game object (a nested GameObjectContext injects its own part).</summary>
        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in GetInjectableMonoBehaviours(gameObject))
            {
                Inject(behaviour);
            }
        }

        private void InjectMembers(object instance, Type type, List<object> args, InjectContext parentContext)
        {
            var info = InjectTypeInfo.Get(type);

            foreach (var member in info.FieldsAndProperties)
            {
                var value = ResolveMember(member, type, instance, args, parentContext);
                if (value != null || !member.Optional)
                {
                    member.Setter(instance, value);
                }
            }

            foreach (var method in info.Methods)
            {
                var values = method.Parameters.Select(p => ResolveMember(p, type, instance, args, parentContext)).ToArray();
                Invoke(() => method.Method.Invoke(instance, values));
            }
        }

        private object ResolveMember(InjectableMember member, Type objectType, object instance, List<object> args, InjectContext parentContext)
        {
            // An extra argument whose type fits is used (once) before the container is asked.
            var index = args.FindIndex(a => member.MemberType.IsInstanceOfType(a));
            if (index >= 0)
            {
                var arg = args[index];
                args.RemoveAt(index);
                return arg;
            }

            var context = new InjectContext(this, member.MemberType, member.Identifier, member.Optional)
            {
                MemberName = member.Name,
                ObjectType = objectType,
                ObjectInstance = instance,
                SourceType = member.Source,
                ParentContext = parentContext,
            };
            var value = Resolve(context);
            if (value == null && member.HasDefaultValue)
            {
                return member.DefaultValue;
            }
            if (value == null && member.MemberType.IsValueType)
            {
                return Activator.CreateInstance(member.MemberType);
            }
            return value;
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // ------------------------------------------------------------------ instantiating

        public T Instantiate<T>()
        {
            return (T)Instantiate(typeof(T), (IEnumerable<object>)new object[0]);
        }

        public T Instantiate<T>(IEnumerable<object> extraArgs)
        {
            return (T)Instantiate(typeof(T), extraArgs);
        }

        public T Instantiate<T>(params object[] extraArgs)
        {
            return (T)Instantiate(typeof(T), (IEnumerable<object>)extraArgs);
        }

        public object Instantiate(Type concreteType, params object[] extraArgs)
        {
            return Instantiate(concreteType, (IEnumerable<object>)extraArgs);
        }

        public object Instantiate(Type concreteType)
        {
            return Instantiate(concreteType, (IEnumerable<object>)new object[0]);
        }

        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs)
        {
            return InstantiateInternal(concreteType, extraArgs, null, null);
        }

        /// <summary>Calls the constructor with resolved arguments, reports the new object, then injects its members.</summary>
        internal object InstantiateInternal(Type concreteType, IEnumerable<object> extraArgs, InjectContext parentContext, Action<object> onCreated)
        {
            if (typeof(Component).IsAssignableFrom(concreteType))
            {
                throw new ZenjectException($"'{concreteType}' is a component: use InstantiateComponent or a prefab instead of new");
            }
            if (concreteType.IsAbstract || concreteType.IsInterface)
            {
                throw new ZenjectException($"Cannot instantiate abstract type '{concreteType}'"
                    + (parentContext?.ObjectType != null ? $" while building '{parentContext.ObjectType}'" : ""));
            }

            var args = (extraArgs ?? new object[0]).Where(a => a != null).ToList();
            var info = InjectTypeInfo.Get(concreteType);
            var context = new InjectContext(this, concreteType) { ParentContext = parentContext };

            object instance;
            if (info.Constructor == null)
            {
                instance = Activator.CreateInstance(concreteType);
            }
            else
            {
                var values = info.ConstructorParameters.Select(p => ResolveMember(p, concreteType, null, args, context)).ToArray();
                instance = Invoke(() => info.Constructor.Invoke(values));
            }

            onCreated?.Invoke(instance);
            context.ObjectInstance = instance;
            InjectMembers(instance, concreteType, args, context);
            return instance;
        }

        public GameObject InstantiatePrefab(UnityEngine.Object prefab)
        {
            return InstantiatePrefab(prefab, DefaultParent);
        }

        public GameObject InstantiatePrefab(UnityEngine.Object prefab, Transform parentTransform)
        {
            return InstantiateAndInject(prefab, parentTransform, null, null);
        }

        public GameObject InstantiatePrefab(UnityEngine.Object prefab, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            // The clone is already active when position and rotation are set, so its Awake and
            // OnEnable see the prefab's pose. Zenject creates the clone with the requested
            // position and rotation, so those callbacks see them.
            var clone = InstantiateAndInject(prefab, parentTransform, null, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab)
        {
            return InstantiatePrefabForComponent<T>(prefab, DefaultParent, new object[0]);
        }

        public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, IEnumerable<object> extraArgs)
        {
            return InstantiatePrefabForComponent<T>(prefab, DefaultParent, extraArgs);
        }

        public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Transform parentTransform)
        {
            return InstantiatePrefabForComponent<T>(prefab, parentTransform, new object[0]);
        }

        public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Transform parentTransform, IEnumerable<object> extraArgs)
        {
            object component = null;
            InstantiateAndInject(prefab, parentTransform, typeof(T), extraArgs, found => component = found);
            return (T)component;
        }

        /// <summary>
        /// Clones the prefab while it is inactive, injects the clone's MonoBehaviours, then activates
        /// the clone, so Awake and Start see injected members (as Zenject arranges in Unity).
        /// </summary>
        private GameObject InstantiateAndInject(UnityEngine.Object prefab, Transform parent, Type componentType,
            IEnumerable<object> extraArgs, Action<object> onComponent = null)
        {
            if (prefab == null)
            {
                throw new ZenjectException("Cannot instantiate a null prefab");
            }
            var prefabObject = prefab as GameObject ?? ((Component)prefab).gameObject;
            var wasActive = prefabObject.activeSelf;
            if (wasActive)
            {
                prefabObject.SetActive(false);
            }

            GameObject clone;
            try
            {
                clone = parent != null
                    ? UnityEngine.Object.Instantiate(prefabObject, parent)
                    : UnityEngine.Object.Instantiate(prefabObject);
            }
            finally
            {
                if (wasActive)
                {
                    prefabObject.SetActive(true);
                }
            }

            Component target = null;
            if (componentType != null)
            {
                target = clone.GetComponentsInChildren<Component>(true).FirstOrDefault(c => componentType.IsInstanceOfType(c));
                if (target == null)
                {
                    throw new ZenjectException($"Could not find component '{componentType}' on prefab '{prefabObject.name}'");
                }
                onComponent?.Invoke(target);
            }

            foreach (var behaviour in GetInjectableMonoBehaviours(clone))
            {
                if (target != null && ReferenceEquals(behaviour, target))
                {
                    Inject(behaviour, extraArgs ?? new object[0]);
                }
                else
                {
                    Inject(behaviour);
                }
            }

            if (wasActive)
            {
                clone.SetActive(true);
            }
            return clone;
        }

        public T InstantiateComponent<T>(GameObject gameObject) where T : Component
        {
            return InstantiateComponent<T>(gameObject, new object[0]);
        }

        public T InstantiateComponent<T>(GameObject gameObject, IEnumerable<object> extraArgs) where T : Component
        {
            return (T)InstantiateComponent(typeof(T), gameObject, extraArgs);
        }

        public Component InstantiateComponent(Type componentType, GameObject gameObject)
        {
            return InstantiateComponent(componentType, gameObject, new object[0]);
        }

        public Component InstantiateComponent(Type componentType, GameObject gameObject, IEnumerable<object> extraArgs)
        {
            var component = gameObject.AddComponent(componentType);
            Inject(component, extraArgs);
            return component;
        }

        public T InstantiateComponentOnNewGameObject<T>() where T : Component
        {
            return InstantiateComponentOnNewGameObject<T>(typeof(T).Name);
        }

        public T InstantiateComponentOnNewGameObject<T>(string gameObjectName) where T : Component
        {
            return InstantiateComponent<T>(CreateEmptyGameObject(gameObjectName));
        }

        public GameObject CreateEmptyGameObject(string name)
        {
            var gameObject = new GameObject(name);
            if (DefaultParent != null)
            {
                gameObject.transform.SetParent(DefaultParent, false);
            }
            return gameObject;
        }

        /// <summary>
        /// The MonoBehaviours a container injects under a game object, children first. A nested
        /// GameObjectContext is listed but not entered: it injects its own part when it runs.
        /// Installers are injected when they install, and contexts/kernels need nothing.
        /// </summary>
        internal static List<MonoBehaviour> GetInjectableMonoBehaviours(GameObject root, GameObjectContext ownContext = null)
        {
            var result = new List<MonoBehaviour>();
            CollectInjectables(root, result, ownContext);
            return result;
        }

        private static void CollectInjectables(GameObject gameObject, List<MonoBehaviour> result, GameObjectContext ownContext)
        {
            var context = gameObject.GetComponent<GameObjectContext>();
            if (context != null && !ReferenceEquals(context, ownContext))
            {
                result.Add(context);
                return;
            }

            var transform = gameObject.transform;
            for (var i = 0; i < transform.childCount; i++)
            {
                CollectInjectables(transform.GetChild(i).gameObject, result, ownContext);
            }

            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (behaviour == null || behaviour is MonoInstaller || behaviour is Context || behaviour is MonoKernel)
                {
                    continue;
                }
                result.Add(behaviour);
            }
        }
    }
}

// Stand-in for Zenject (dependency injection for Unity): Context, ProjectContext, SceneContext, GameObjectContext.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    /// <summary>
    /// A component that owns a container and the installers that fill it. The installer lists are
    /// set by whoever builds the context; with no MonoInstallers listed, the MonoInstallers on the
    /// context's own game object are used.
    /// </summary>
    public abstract class Context : MonoBehaviour
    {
        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();
        [SerializeField] private List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        private List<InstallerBase> _normalInstallers = new List<InstallerBase>();
        private List<Type> _normalInstallerTypes = new List<Type>();

        public abstract DiContainer Container { get; }

        public List<MonoInstaller> Installers
        {
            get { return _monoInstallers; }
            set { _monoInstallers = value; }
        }

        public List<ScriptableObjectInstaller> ScriptableObjectInstallers
        {
            get { return _scriptableObjectInstallers; }
            set { _scriptableObjectInstallers = value; }
        }

        public List<InstallerBase> NormalInstallers
        {
            get { return _normalInstallers; }
            set { _normalInstallers = value; }
        }

        public List<Type> NormalInstallerTypes
        {
            get { return _normalInstallerTypes; }
            set { _normalInstallerTypes = value; }
        }

        public void AddNormalInstaller(InstallerBase installer)
        {
            _normalInstallers.Add(installer);
        }

        public void AddNormalInstallerType(Type installerType)
        {
            _normalInstallerTypes.Add(installerType);
        }

        /// <summary>Binds the ZenjectBinding components under this context, then runs the installers in Zenject's order: plain ones, plain types, scriptable objects, then components.</summary>
        protected void InstallInstallers()
        {
            foreach (var binding in GetComponentsInChildren<ZenjectBinding>(true).Where(b => b.GetComponentInParent<Context>(true) == this))
            {
                foreach (var component in binding.Components.Where(c => c != null))
                {
                    Container.Bind(component.GetType()).FromInstance(component);
                }
            }

            foreach (var installer in _normalInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }

            foreach (var installerType in _normalInstallerTypes)
            {
                ((InstallerBase)Container.Instantiate(installerType)).InstallBindings();
            }

            foreach (var installer in _scriptableObjectInstallers.Where(i => i != null))
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }

            var monoInstallers = _monoInstallers != null && _monoInstallers.Count > 0
                ? _monoInstallers
                : GetComponents<MonoInstaller>().ToList();
            foreach (var installer in monoInstallers)
            {
                if (installer != null && installer.IsEnabled)
                {
                    Container.Inject(installer);
                    installer.InstallBindings();
                }
            }
        }

        protected void BindSelf<TContext>(DiContainer container) where TContext : Context
        {
            var self = this;
            container.Bind(typeof(Context), typeof(TContext)).FromMethodUntyped(_ => self);
        }

        protected void QueueInjectables(DiContainer container, GameObject root, GameObjectContext ownContext)
        {
            foreach (var behaviour in DiContainer.GetInjectableMonoBehaviours(root, ownContext))
            {
                container.QueueForInject(behaviour);
            }
        }
    }

    /// <summary>A context that runs once: install, inject, build non-lazy bindings, initialize.</summary>
    public abstract class RunnableContext : Context
    {
        private MonoKernel _kernel;

        public bool Initialized { get; private set; }

        public MonoKernel Kernel
        {
            get { return _kernel; }
        }

        public void Run()
        {
            if (Initialized)
            {
                return;
            }
            Initialized = true;
            RunInternal();
        }

        protected abstract void RunInternal();

        protected void StartKernel(DiContainer container, bool initializeOnStart = false)
        {
            container.ResolveRoots();
            _kernel = gameObject.AddComponent<MonoKernel>();
            _kernel.Initialize(container, initializeOnStart);
        }
    }

    /// <summary>
    /// The application-wide context (one at a time). Its container is the parent of every
    /// SceneContext's. Reading Instance creates and runs it if needed; to give it installers,
    /// add a ProjectContext component, set its installer lists, then read Instance (or call Run).
    /// </summary>
    public class ProjectContext : RunnableContext
    {
        private static ProjectContext _instance;
        private DiContainer _container;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = UnityEngine.Object.FindObjectOfType<ProjectContext>();
                    if (_instance == null)
                    {
                        _instance = new GameObject("ProjectContext").AddComponent<ProjectContext>();
                    }
                }
                _instance.Run();
                return _instance;
            }
        }

        public static bool HasInstance
        {
            get { return _instance != null; }
        }

        public override DiContainer Container
        {
            get { return _container; }
        }

        public void EnsureIsInitialized()
        {
            Run();
        }

        protected override void RunInternal()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            DontDestroyOnLoad(gameObject);

            _container = new DiContainer { DefaultParent = transform };
            BindSelf<ProjectContext>(_container);
            InstallInstallers();
            QueueInjectables(_container, gameObject, null);
            StartKernel(_container);
        }
    }

    /// <summary>
    /// The context of a scene: a child of the ProjectContext. Run() installs, injects the
    /// MonoBehaviours of the active scene (a GameObjectContext injects its own part), builds the
    /// non-lazy bindings and initializes.
    /// </summary>
    public class SceneContext : RunnableContext
    {
        private DiContainer _container;

        public override DiContainer Container
        {
            get { return _container; }
        }

        public bool HasResolved
        {
            get { return Initialized; }
        }

        protected override void RunInternal()
        {
            _container = new DiContainer(ProjectContext.Instance.Container);
            BindSelf<SceneContext>(_container);
            InstallInstallers();

            foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (root.GetComponent<ProjectContext>() == null)
                {
                    QueueInjectables(_container, root, null);
                }
            }

            StartKernel(_container);
        }
    }

    /// <summary>
    /// A context on a game object (often a prefab root): a child container of the container that
    /// injects it, running its own installers, injecting the MonoBehaviours under it and with its
    /// own kernel.
    /// </summary>
    public class GameObjectContext : RunnableContext
    {
        private DiContainer _parentContainer;
        private DiContainer _container;

        public override DiContainer Container
        {
            get { return _container; }
        }

        [Inject]
        public void Construct(DiContainer parentContainer)
        {
            _parentContainer = parentContainer;
            Run();
        }

        protected override void RunInternal()
        {
            if (_parentContainer == null)
            {
                var sceneContext = UnityEngine.Object.FindObjectOfType<SceneContext>();
                _parentContainer = sceneContext != null && sceneContext.Container != null
                    ? sceneContext.Container
                    : ProjectContext.Instance.Container;
            }

            _container = _parentContainer.CreateSubContainer();
            _container.DefaultParent = transform;
            BindSelf<GameObjectContext>(_container);
            InstallInstallers();
            QueueInjectables(_container, gameObject, this);
            // As Zenject: a game object context initializes on its kernel's Start, once active.
            StartKernel(_container, true);
        }
    }
}

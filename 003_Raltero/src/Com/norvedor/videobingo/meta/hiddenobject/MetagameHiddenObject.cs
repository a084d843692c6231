/*
 * Dependency-injection installer for the hidden-object meta game. InstallBindings stores the
 * container and runs the base bindings. It then binds the shared meta signals to hidden-object
 * commands, the model and assets as singletons, and the game-specific signals.
 * InstallViewMediatorBindings pairs each view with its mediator. UnbindInjections uses the stored
 * container, so InstallBindings must run first. The remaining overrides set up the spin service
 * for the hidden-object engine and return fixed progression and onboarding values.
 */
using com.norvedor.videobingo.arcade.view;
using com.norvedor.videobingo.meta.progression;
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.rest;
using com.norvedor.videobingo.rest.mock;
using com.norvedor.videobingo.service;
using com.norvedor.videobingo.signals;
using com.norvedor.videobingo.view;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetagameHiddenObject : MetaGameBinder
	{
		[Inject]
		CommonGameObjectRefs commonGameObjectRefs;
        /// <summary>
        /// Not injected: set in InstallBindings and read by the Bind and Unbind helpers, so it
        /// stays null until InstallBindings runs.
        /// </summary>
        DiContainer container;
        
        [Inject]
        IVBNetworkService networkService;

		//Configure the game by Binding Models,Signals to Commands and Mediating Views
		public override void InstallBindings(DiContainer container)
		{
            // The container is stored before the helper calls because the helpers read this field,
            // not the parameter.
            this.container = container;
			base.InstallBindings(container);
			BindSharedSignals();
			BindModels();
			BindSignals();
			BindCommands();
		}

		private void BindModels()
		{
			// BindInterfacesAndSelfTo lets the model resolve as its own type and as each interface
			// it implements, all sharing one instance.
			container.BindInterfacesAndSelfTo<MetaHiddenObjectModel>().AsSingle();
			// The assets holder is likewise one shared instance for every injection point.
			container.Bind<MetaHiddenObjectAssets>().AsSingle();

        }

		private void BindSignals()
		{
			// Each plain signal is bound once so that every class injecting it shares the same
			// instance; none of these is tied to a command here.
			container.Bind<ProcessMetaSpinResult>().AsSingle();
            container.Bind<LevelCompleteSignal>().AsSingle();
            container.Bind<OnHiddenObjectClick>().AsSingle();
            container.Bind<ShowMissedClickHintSignal>().AsSingle();
            container.Bind<ShowSidebarItem>().AsSingle();
            container.Bind<ShowNextItemInQueue>().AsSingle();
            container.Bind<ResetHiddenObjectLevel>().AsSingle();
            container.Bind<ShowDecorativeOptionsDialog>().AsSingle();
            
            // Dispatching OnSelectDecorativeOption runs UpdateSelectedDecorativeOptionCommand,
            // which receives the OptionsVO payload by injection.
            container.BindSignalToCommand<OnSelectDecorativeOption, UpdateSelectedDecorativeOptionCommand, OptionsVO>();
        }

		private void BindSharedSignals()
		{
			// Each shared meta-game signal is routed to its hidden-object command; where a third
			// type argument is given, it is the payload type, such as IMetaSpinResultVO for spin
			// results or bool for saves.
			container.BindSignalToCommand<InitMetaGameSignal, InitMetaHiddenObjectCommand>();
			container.BindSignalToCommand<ShowMetaGame, ShowMetaHiddenObjectCommand>();
			container.BindSignalToCommand<OnMetaSpinResult, MetaHiddenObjectSpinResultCommand, IMetaSpinResultVO>();
			container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaHiddenObjectSessionStateCommand>();
            container.BindSignalToCommand<MetaNodeCompletionSignal, OnMetaHiddenObjectNodeCompletionCommand>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaHiddenObjectDataCommand, bool>();
		}

		private void BindCommands()
		{
			
		}

		public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
		{	
			viewMediatorBinder.BindViewMediator<MetaProgressionMapView, MetaProgressionMapMediator>();
			viewMediatorBinder.BindViewMediator<MetaProgressionNodeView, MetaProgressionNodeMediator>();
			viewMediatorBinder.BindViewMediator<DecorativeOptionsDialog, DecorativeOptionsDialogMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectGameView, HiddenObjectGameMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectLevelView, HiddenObjectLevelMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectSidebarItemView, HiddenObjectSidebarItemMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectItemView, HiddenObjectItemMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectHintView, HiddenObjectHintMediator>();
			viewMediatorBinder.BindViewMediator<HiddenObjectFTUEView, HiddenObjectFTUEMediator>();
        }
        
        public override void InitSpinService(){
            base.InitSpinService();
            // Registers the spin service with the hidden-object engine and client config types
            // after the base setup.
            networkService.InitSpinService<VbEngineConfig<MetaHiddenObjectGameEngine, VBClientConfig>, MetaHiddenObjectGameEngine, VBClientConfig>();
            
        }

        public override NodeProgressionScreenInfo GetProgressionScreenInfo()
		{
			return new NodeProgressionScreenInfo (6, 2);
		}

        public override int GetFTUEInfoCount()
		{
			return 1;
		}

		public override void UnbindInjections(){
			// Removes each signal bound in BindSignals, including the command-bound option signal,
			// before the base unbinding runs.
			container.Unbind<ProcessMetaSpinResult>();
			container.Unbind<LevelCompleteSignal>();
			container.Unbind<OnHiddenObjectClick>();
			container.Unbind<ShowMissedClickHintSignal>();
			container.Unbind<ShowSidebarItem>();
			container.Unbind<ShowNextItemInQueue>();
			container.Unbind<ResetHiddenObjectLevel>();
			container.Unbind<ShowDecorativeOptionsDialog>();
			container.Unbind<OnSelectDecorativeOption>();

			base.UnbindInjections ();
		}

    }
}

/*
 * Wires the mystery metagame into the dependency container. The shared metagame signals are bound
 * to mystery-specific commands, the mystery model and assets are bound as singletons, the
 * mystery-only signals are bound, and each mystery view is paired with its mediator.
 * InstallBindings must run before UnbindInjections, because it stores the container that unbinding
 * uses. The binder also reports progression screen info and the FTUE count to the shared metagame
 * code.
 */
using UnityEngine;
using Zenject;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MetagameMystery : MetaGameBinder
	{
		public MetagameMystery(){}

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

        /// <summary>
        /// Set by InstallBindings and read by every bind helper and by UnbindInjections; it stays
        /// null until InstallBindings runs.
        /// </summary>
        private DiContainer container;

        [Inject]
        private IVBNetworkService networkService;

        #region Binndings

        public override void InstallBindings(DiContainer container)
		{
            this.container = container;
			// The container is stored before the base call and the helpers, because the helpers
			// read this field rather than taking a parameter.
			base.InstallBindings(container);
			BindSharedSignals();
			BindModels();
			BindSignals();
			BindCommands();
		}

		private void BindModels()
		{
			// BindInterfacesAndSelfTo lets consumers resolve the single model either by its
			// concrete type, as the commands here inject MetaMysteryModel, or by any interface it
			// implements.
			container.BindInterfacesAndSelfTo<MetaMysteryModel>().AsSingle();
			container.Bind<MetaMysteryAssets>().AsSingle();
		}

		private void BindSignals()
		{
			container.Bind<ProcessMysterySpinResult>().AsSingle();
			container.Bind<UpdateMysteryRoomSignal>().AsSingle();
			container.Bind<StartMysteryLevelSignal>().AsSingle();
			container.Bind<UpdateLevelInfoSignal>().AsSingle();
			container.Bind<ShowItemSelectionFeedBack>().AsSingle();
			container.Bind<ShowMetaDialog>().AsSingle();
			container.Bind<ResetMysteryRoomSignal>().AsSingle();
			container.Bind<MetaGameMysteryDialogCompleted>().AsSingle();
			container.Bind<ShowHintGlow>().AsSingle();
			container.Bind<OnMysteryObjectClick>().AsSingle();
			container.Bind<UpdateCollectibleInfoSignal>().AsSingle();
			container.Bind<ShowMysteryLevelRewardPanel>().AsSingle();
			container.Bind<MysteryLevelRewardPanelClosed>().AsSingle();
		}

		private void BindSharedSignals()
		{
            // Where a third type argument is present, it matches the value the command injects
            // with the signal, such as the bool isNodeComplete in the node completion command.
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaMysteryCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetaMysteryCommand>();
			container.BindSignalToCommand<OnMetaSpinResult, MetaMysterySpinResultCommand,IMetaSpinResultVO>();
			container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaMysterySessionStateCommand>();
			container.BindSignalToCommand<MysteryLevelCompletionSignal,OnMetaMysteryNodeCompletionCommand, bool>();
			container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaMysteryDataCommand, bool>();
		}

		private void BindCommands()
		{
			// Here the bool sent with the signal becomes MysteryRoomCommand.loadNewRoom, which
			// chooses between a new room load and a plain refresh.
			container.BindSignalToCommand<LoadMysteryRoomSignal,MysteryRoomCommand,bool>();
		}
		#endregion
		
		#region Bind View And Mediator

		public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
		{
			// Each view type is paired with its mediator so the binder can attach that mediator
			// when the view appears.
			viewMediatorBinder.BindViewMediator<MysteryGameView, MysteryGameMediator>();
            viewMediatorBinder.BindViewMediator<MysteryRoomView, MysteryRoomMediator>();
            viewMediatorBinder.BindViewMediator<MysteryRoomObjectView, MysteryRoomObjectMediator>();
            viewMediatorBinder.BindViewMediator<MysteryItemMenuView, MysteryItemMenuMediator>();
            viewMediatorBinder.BindViewMediator<MysteryItemMenuObjectView, MysteryItemMenuObjectMediator>();
			viewMediatorBinder.BindViewMediator<MysteryLevelInfoView, MysteryLevelInfoMediator>();
			viewMediatorBinder.BindViewMediator<MetaGameMysteryDialogView,MetaGameMysteryDialogMediator>();
			viewMediatorBinder.BindViewMediator<MetaGameMysteryFTUEDialogView,MetaGameMysteryFTUEDialogMediator>();
			viewMediatorBinder.BindViewMediator<MetaGameMysteryHintView,MetaGameMysteryHintMediator>();
			viewMediatorBinder.BindViewMediator<MysteryLevelRewardView, MysteryLevelRewardMediator>();
		}
		#endregion
		

        public override void InitSpinService()
        {
            base.InitSpinService();
            // Only logs the mystery engine section of the config; nothing is stored here.
            IVbEngineConfig engineConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            VBLog.LeaveBreadcrumb("[Minigame InitSpinService]: ConfigData :" + engineConfig.GetMiniGameEngine<MetaMysteryGameEngine>());
        }

        public override NodeProgressionScreenInfo GetProgressionScreenInfo()
        {
            // Builds the progression screen info from the room fade level constant and the value
            // 1.
            return new NodeProgressionScreenInfo(MetaMysteryConstants.FADE_PF_ROOM_LEVEL, 1);
        }

        public override int GetFTUEInfoCount(){
			// Reports a fixed FTUE info count of one.
			return 1;
		}

        public override void UnbindInjections()
        {
            // Unbinds each signal from BindSignals plus LoadMysteryRoomSignal from BindCommands,
            // then lets the base class finish unbinding.
            container.Unbind<ProcessMysterySpinResult>();
            container.Unbind<ResetMysteryRoomSignal>();
            container.Unbind<LoadMysteryRoomSignal>();
            container.Unbind<StartMysteryLevelSignal>();
            container.Unbind<UpdateLevelInfoSignal>();
            container.Unbind<UpdateMysteryRoomSignal>();
            container.Unbind<OnMysteryObjectClick>();
            container.Unbind<ShowItemSelectionFeedBack>();
            container.Unbind<ShowMetaDialog>();
            container.Unbind<MetaGameMysteryDialogCompleted>();
            container.Unbind<ShowHintGlow>();
			container.Unbind<UpdateCollectibleInfoSignal>();
			container.Unbind<ShowMysteryLevelRewardPanel>();
			container.Unbind<MysteryLevelRewardPanelClosed>();
            base.UnbindInjections();
        }
    }
}

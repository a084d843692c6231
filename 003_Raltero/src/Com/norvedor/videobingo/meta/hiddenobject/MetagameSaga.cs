/*
 * Zenject installer for the saga meta game. It pairs shared signals with their commands, registers
 * the shared model and the reference objects, pairs views with mediators, and binds the game's own
 * signals as single instances. UnbindInjections removes those signals again. The remaining
 * overrides supply the progression layout and the FTUE count, and log the engine config when the
 * spin service starts.
 */
using com.norvedor.videobingo.zenject;

using UnityEngine;

using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{

	public class MetagameSaga : MetaGameBinder
	{
		#region GameObject_References

		[Inject] private CommonGameObjectRefs commonGameObjectRefs;

		public MetaSagaAssetReferences metaSagaAssetReferences;

		public MetaGameObjectRefs metaGameObjectRefs;

		#endregion GameObject_References

		#region Injections

		[Inject]
		private IVBNetworkService networkService;

		private DiContainer container;

		#endregion Injections

		public override void InstallBindings(DiContainer container)
		{
			// The container has to be stored first, because the Bind helpers below use this field
			// rather than the parameter.
			this.container = container;

			base.InstallBindings(container);

			// Runs after the base bindings; each line in BindSharedSignals pairs a signal type
			// with the command type that handles it.
			BindSharedSignals();
			BindModels();
			BindSignals();
		}

		#region Models

		private void BindModels()
		{
			// AsSingle gives one MetaSagaModel per container, so every command that injects it
			// sees the same state.
			container.Bind<MetaSagaModel>()
				.AsSingle();
			// BindInstance registers the existing objects held in the public fields instead of
			// creating new ones.
			container.BindInstance(metaSagaAssetReferences).AsSingle();
			container.BindInstance(metaGameObjectRefs).AsSingle();
		}

		#endregion Models

		#region Signal_Command_Binding

		private void BindSharedSignals()
		{
			container.BindSignalToCommand<InitMetaGameSignal, InitMetaSagaCommand>();
			container.BindSignalToCommand<ShowMetaGame, ShowMetaSagaCommand>();
			// The third type parameter is the payload type; the bool on SagaLevelCompletionSignal
			// matches the bool that OnMetaSagaNodeCompletionCommand injects as isNodeComplete.
			container.BindSignalToCommand<OnMetaSpinResult, MetaSagaSpinResultCommand, IMetaSpinResultVO>();
			container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaSagaSessionStateCommand>();
			container.BindSignalToCommand<SagaLevelCompletionSignal, OnMetaSagaNodeCompletionCommand, bool>();
			container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaSagaDataCommand, bool>();
		}

		public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
		{
			viewMediatorBinder.BindViewMediator<MetaSagaMapView, MetaSagaMapMediator>();
			viewMediatorBinder.BindViewMediator<MetaSagaNodeView, MetaSagaNodeMediator>();
			viewMediatorBinder.BindViewMediator<MetaSagaSubNodeView, MetaSagaSubNodeMediator>();
			viewMediatorBinder.BindViewMediator<MetaPathFinderRewardView, MetaPathFinderRewardMediator>();
			viewMediatorBinder.BindViewMediator<NodeTooltipView, NodeTooltipMediator>();
			viewMediatorBinder.BindViewMediator<MetaSagaNodeInfoView, MetaSagaNodeInfoMediator>();
		}

		private void BindSignals()
		{
			// Each signal is bound as a single instance, so the dispatcher and its listeners share
			// one object; every type listed here is also unbound in UnbindInjections.
			container.Bind<ProcessMetaSagaSpinResult>()
				.AsSingle();
			container.Bind<MetaSagaTLCCompleteSignal>()
				.AsSingle();
			container.Bind<ShowMetaPathFinderRewardPanel>()
				.AsSingle();
			container.Bind<MetaPathFinderRewardPanelClosed>()
				.AsSingle();
			container.Bind<PlaySagaNPCAnimationSignal>()
				.AsSingle();
			container.Bind<ShowNodeTooltip>()
				.AsSingle();
			container.Bind<ShowSagaMainNodeAnimSignal>()
				.AsSingle();
			container.Bind<UpdateSagaNodeInfo>()
				.AsSingle();
		}

		#endregion Signal_Command_Binding

		public override void InitSpinService()
		{
			base.InitSpinService();

			IVbEngineConfig vbEngineConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();

			// Logs the saga engine section of the network config as a breadcrumb, after the base
			// spin service setup.
			VBLog.LeaveBreadcrumb($"[Minigame InitSpinService]: ConfigData :{vbEngineConfig.GetMiniGameEngine<MetaSagaGameEngine>()}");
		}

		public override NodeProgressionScreenInfo GetProgressionScreenInfo()
		{
			return new NodeProgressionScreenInfo(4, 3);
		}

		public override int GetFTUEInfoCount()
		{
			return 1;
		}

		/// <summary>
		/// Unbinds the game-local signals before the base cleanup. ShowNodeTooltip is bound in
		/// BindSignals and unbound here as well.
		/// </summary>
		public override void UnbindInjections ()
		{
			container.Unbind<ProcessMetaSagaSpinResult> ();
			container.Unbind<MetaSagaTLCCompleteSignal> ();
			container.Unbind<ShowMetaPathFinderRewardPanel> ();
			container.Unbind<MetaPathFinderRewardPanelClosed> ();
			container.Unbind<PlaySagaNPCAnimationSignal> ();
			container.Unbind<ShowNodeTooltip> ();
			container.Unbind<UpdateSagaNodeInfo> ();
			container.Unbind<ShowSagaMainNodeAnimSignal> ();

			base.UnbindInjections ();
		}
	}
}

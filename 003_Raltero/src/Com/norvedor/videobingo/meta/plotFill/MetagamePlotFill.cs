/*
 * Fills a Zenject container for the plot fill game and later removes part of what it added.
 * InstallBindings stores the container in a field and calls the base binder. It then routes the
 * shared meta-game signals to plot fill commands, binds the model and assets, and binds this
 * game's own signals as single instances. InstallViewMediatorBindings pairs views with mediators
 * through its own binder argument. UnbindInjections dereferences the stored field, so
 * InstallBindings must have run first on the same instance.
 */
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    /// <summary>
    /// Installs the plot fill mini-game: model, signal-to-command routes and view mediators.
    /// </summary>
    public class MetagamePlotFill : MetaGameBinder
    {
        DiContainer container;

        /// <summary>
        /// The container is stored first, because every Bind method below and UnbindInjections use
        /// the field.
        /// </summary>
        public override void InstallBindings(DiContainer container)
        {
            this.container = container;
            base.InstallBindings(container);
            // Binding order inside the install does not change what the commands receive, since
            // Zenject builds them only when their signal fires, after all of these bindings are
            // in.
            BindSharedSignals();
            BindModels();
            BindSignals();
        }

        void BindModels()
        {
            // Bound to its interfaces as well, so the shared commands' IMetaGameModel is this one.
            container.BindInterfacesAndSelfTo<MetaPlotFillModel>().AsSingle();
            // Bound to its own type only, with one shared instance.
            container.Bind<MetaPlotFillAssets>().AsSingle();
        }

        /// <summary>
        /// Routes the shared meta-game signals to the plot fill commands. A tap to sow and a level
        /// completion both run OnMetaPlotFillNodeCompletionCommand; the bool is isTapCall.
        /// </summary>
        void BindSharedSignals()
        {
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaPlotFillCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetaPlotFillCommand>();
            // The last type argument is the value the signal hands the command, here the spin
            // result as IMetaSpinResultVO. The two-argument routes above carry nothing.
            container.BindSignalToCommand<OnMetaSpinResult, MetaPlotFillSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaPlotFillSessionStateCommand>();
            container.BindSignalToCommand<OnTapPanelClickedSignal, OnMetaPlotFillNodeCompletionCommand, bool>();
            container.BindSignalToCommand<PlotFillLevelCompletionSignal, OnMetaPlotFillNodeCompletionCommand, bool>();
            // These five shared signal types are also routed by the dice board installer, so
            // whichever installer filled the container decides which command they run.
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaPlotFillDataCommand, bool>();
        }

        void BindSignals()
        {
            // Each signal is one instance per container, so mediators and commands that inject it
            // talk through the same object.
            container.Bind<ProcessPlotFillSpinResult>().AsSingle();
            container.Bind<OnLoadNewLevelSignal>().AsSingle();
            container.Bind<OnUpdateLevelSignal>().AsSingle();
            container.Bind<ResetPlotFillLevelSignal>().AsSingle();
            container.Bind<StartFarmAnimSignal>().AsSingle();
            container.Bind<FarmAnimCompleteSignal>().AsSingle();
            container.Bind<UpdatePlotBucketInfoSignal>().AsSingle();
            container.Bind<OnTapCompleteSignal>().AsSingle();
            container.Bind<PlotFillRewardPanelClosed>().AsSingle();
            container.Bind<ShowPlotFillFtue>().AsSingle();
            container.Bind<PlotFillFtueClosed>().AsSingle();
        }

        /// <summary>
        /// Uses the binder argument, not the stored container, and pairs each of the eight plot
        /// fill views with its mediator.
        /// </summary>
        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<PlotFillGameView, PlotFillGameMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillLayoutView, PlotFillLayoutMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillFarmView, PlotFillFarmMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillTapPanelView, PlotFillTapPanelMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillLevelInfoView, PlotFillLevelInfoMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillBucketItemView, PlotFillBucketItemMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillLevelRewardView, PlotFillLevelRewardMediator>();
            viewMediatorBinder.BindViewMediator<PlotFillFtuePopupView, PlotFillFtuePopupMediator>();
        }

        /// <summary>
        /// Mirrors BindSignals; the base unbind runs last.
        /// </summary>
        public override void UnbindInjections()
        {
            // Removes only the eleven signal types bound in BindSignals. The model, assets and
            // command routes stay as far as these lines go.
            container.Unbind<ProcessPlotFillSpinResult>();
            container.Unbind<OnLoadNewLevelSignal>();
            container.Unbind<OnUpdateLevelSignal>();
            container.Unbind<ResetPlotFillLevelSignal>();
            container.Unbind<StartFarmAnimSignal>();
            container.Unbind<FarmAnimCompleteSignal>();
            container.Unbind<UpdatePlotBucketInfoSignal>();
            container.Unbind<OnTapCompleteSignal>();
            container.Unbind<PlotFillRewardPanelClosed>();
            container.Unbind<ShowPlotFillFtue>();
            container.Unbind<PlotFillFtueClosed>();
            base.UnbindInjections();
        }
    }
}

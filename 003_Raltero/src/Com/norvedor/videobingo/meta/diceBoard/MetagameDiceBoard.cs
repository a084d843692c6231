/*
 * Fills a Zenject container for the dice board game and later removes part of what it added.
 * InstallBindings keeps the container in a field and lets the base binder run. It then wires the
 * shared meta-game signals to dice board commands, binds the model and assets, and binds the
 * game's own signals as single instances. Views are paired with mediators separately, through the
 * binder passed to InstallViewMediatorBindings. UnbindInjections reads the stored field, so it
 * needs InstallBindings to have run first on the same instance.
 */
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    /// <summary>
    /// Installs the dice board mini-game: model, signal-to-command routes and view mediators.
    /// </summary>
    public class MetagameDiceBoard : MetaGameBinder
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
            // Shared routes go in before the model. Zenject resolves when a command or mediator is
            // built, not at bind time, so this order within the install does not matter to them.
            BindSharedSignals();
            BindModels();
            BindSignals();
        }

        void BindModels()
        {
            // Bound to its interfaces as well, so the shared commands' IMetaGameModel is this one.
            container.BindInterfacesAndSelfTo<MetaDiceBoardModel>().AsSingle();
            // Bound to its own type only, with one instance shared by everything that injects it.
            container.Bind<MetaDiceBoardAssets>().AsSingle();
        }

        /// <summary>
        /// Routes the shared meta-game signals to the dice board commands. A dice tap, its
        /// acknowledgement and a level completion all run OnMetaDiceBoardNodeCompletionCommand; the
        /// bool is isDiceTap.
        /// </summary>
        void BindSharedSignals()
        {
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaDiceBoardCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetaDiceBoardCommand>();
            // The third type argument is the payload the signal carries into the command. Here it
            // is the spin result as IMetaSpinResultVO; routes with two type arguments pass
            // nothing.
            container.BindSignalToCommand<OnMetaSpinResult, MetaDiceBoardSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaDiceBoardSessionStateCommand>();
            container.BindSignalToCommand<OnTapDiceSignal, OnMetaDiceBoardNodeCompletionCommand, bool>();
            container.BindSignalToCommand<OnTapDiceACKSignal, OnMetaDiceBoardNodeCompletionCommand, bool>();
            container.BindSignalToCommand<DiceBoardLevelCompletionSignal, OnMetaDiceBoardNodeCompletionCommand, bool>();
            // SaveMetaGameDataSignal, like InitMetaGameSignal and the other shared types here, is
            // also routed by the plot fill installer. Which command runs depends on which
            // installer filled the container.
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaDiceBoardDataCommand, bool>();
        }

        void BindSignals()
        {
            // AsSingle gives one instance per container, so the commands and mediators that inject
            // a signal dispatch and listen on the same object.
            container.Bind<ProcessDiceBoardSpinResult>().AsSingle();
            container.Bind<OnLoadNewBoardSignal>().AsSingle();
            container.Bind<OnUpdateBoardSignal>().AsSingle();
            container.Bind<ResetDiceBoardSignal>().AsSingle();
            container.Bind<OnRollCompleteSignal>().AsSingle();
            container.Bind<DiceBoardLevelRewardClosed>().AsSingle();
            container.Bind<UpdateDiceLevelInfoSignal>().AsSingle();
            container.Bind<ShowDiceBoardFtue>().AsSingle();
            container.Bind<HideDiceBoardFtue>().AsSingle();
            container.Bind<StartNPCMovement>().AsSingle();
        }

        /// <summary>
        /// This method works from the binder it receives rather than the stored container. Each of
        /// the eight views is paired with its own mediator type.
        /// </summary>
        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<DiceBoardGameView, DiceBoardGameMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardLayoutView, DiceBoardLayoutMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardTileView, DiceBoardTileMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardRollDiceView, DiceBoardRollDiceMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardLevelInfoView, DiceBoardLevelInfoMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardBucketItemView, DiceBoardBucketItemMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardLevelRewardView, DiceBoardLevelRewardMediator>();
            viewMediatorBinder.BindViewMediator<DiceBoardFtuePopUpView, DiceBoardFtuePopUpMediator>();
        }

        /// <summary>
        /// Mirrors BindSignals; the base unbind runs last.
        /// </summary>
        public override void UnbindInjections()
        {
            // Removes only the ten signal types from BindSignals. The model, assets and command
            // routes are not unbound by these lines.
            container.Unbind<ProcessDiceBoardSpinResult>();
            container.Unbind<OnLoadNewBoardSignal>();
            container.Unbind<OnUpdateBoardSignal>();
            container.Unbind<ResetDiceBoardSignal>();
            container.Unbind<OnRollCompleteSignal>();
            container.Unbind<DiceBoardLevelRewardClosed>();
            container.Unbind<UpdateDiceLevelInfoSignal>();
            container.Unbind<ShowDiceBoardFtue>();
            container.Unbind<HideDiceBoardFtue>();
            container.Unbind<StartNPCMovement>();
            base.UnbindInjections();
        }
    }
}

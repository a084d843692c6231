/*
 * Registers the main game's view-to-mediator pairs: each BindViewMediator call names a view type
 * and the mediator type paired with it. The list covers the main game screen with its card, cell
 * and caller-board pieces, the wager screen panels, boosts, jackpot views, dialogs and FTUE views.
 * A view type absent here has no mediator bound by this binder, so a new view needs its line
 * added.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class MainGameViewMediatorBinder : ViewMediatorBinder
    {
        public override void InstallViewMediatorBindings()
        {
            BindViewMediator<MainGameGroupView, MainGameGroupMediator>();
            BindViewMediator<PlayAgainDialogView, PlayAgainDialogMediator>();
            BindViewMediator<GameOverOnMenuDialogView, GameOverOnMenuDialogMediator>();
            BindViewMediator<PlayButtonView, PlayButtonMediator>();
            BindViewMediator<HelpButtonView, HelpButtonMediator>();
            BindViewMediator<MainGameView, MainGameMediator>();
            // Container views and their item views are paired separately: CardsView and CardView,
            // CellsView and CellView each get their own mediator.
            BindViewMediator<CardsView, CardsMediator>();
            BindViewMediator<CardView, CardMediator>();
            BindViewMediator<CellsView, CellsMediator>();
            BindViewMediator<CellView, CellMediator>();
            BindViewMediator<BallHopperView, BallHopperMediator>();
            // The caller board and each of its cells have separate mediators, as does the speed
            // control.
            BindViewMediator<CallerBoardView, CallerBoardMediator>();
            BindViewMediator<CallerBoardCellView, CallerBoardCellMediator>();
            BindViewMediator<CallerSpeedControlView, CallerSpeedControlMediator>();
            // ViewSwitcher and PathFinderCellsViewMediator break the View and Mediator naming
            // pattern; search by the exact type names.
            BindViewMediator<ViewSwitcher, ViewSwitcherMediator>();
            BindViewMediator<SingleDaubBoostView, SingleDaubBoostMediator>();
            BindViewMediator<ExtraBallsBoostView, ExtraBallsBoostMediator>();
            BindViewMediator<ExtraDaubsBoostView, ExtraDaubsBoostMediator>();
            BindViewMediator<WildBallView, WildBallMediator>();
            BindViewMediator<ProgressionPanelView, ProgressionPanelMediator>();
            BindViewMediator<GameEndPanelView, GameEndPanelMediator>();
            BindViewMediator<VBNumberBoardBtnView, VBNumberBoardBtnMediator>();
            BindViewMediator<VBLayoutChangeBtnView, VBLayoutChangeBtnMediator>();
            // Wager screen, followed by the card selection, bet, paytable, boosts and payouts
            // panel pairs.
            BindViewMediator<WagerScreenView, WagerScreenMediator>();
            BindViewMediator<CardsSelectionView, CardsSelectionMediator>();
            BindViewMediator<BetPanelView, BetPanelMediator>();
            BindViewMediator<PaytableView, PaytableMediator>();
            BindViewMediator<BoostsPanelView, BoostsPanelMediator>();
            BindViewMediator<PayoutsPanelView, PayoutsPanelMediator>();
            BindViewMediator<CreditsView, CreditsMediator>();
            BindViewMediator<JackpotView, JackpotMediator>();
            BindViewMediator<ProgressiveJackPotGameView, ProgressiveJackPotGameMediator>();
            BindViewMediator<BingoBallView, BingoBallMediator>();
            // EaglePowerupFTUEView and MainGameDaubFTUEView are the components the matching FTUE
            // commands add with AddComponent at runtime.
            BindViewMediator<EaglePowerupFTUEView, EaglePowerupFTUEMediator>();
            BindViewMediator<RocketPowerupFTUEView, RocketPowerupFTUEMediator>();
            BindViewMediator<WagerScreenFTUEView, WagerScreenFTUEMediator>();
            BindViewMediator<MainGameFTUEView, MainGameFTUEMediator>();
            BindViewMediator<MainGameFTUESwipeView, MainGameFTUESwipeMediator>();
            BindViewMediator<MainGameDaubFTUEView, MainGameDaubFTUEMediator>();
            BindViewMediator<FreeRoundStartFTUEView, FreeRoundStartFTUEMediator>();
            BindViewMediator<FreeRoundEndFTUEView, FreeRoundEndFTUEMediator>();
            // BigWinShareCommand supplies its popup a BigWinDialogVO.
            BindViewMediator<BigWinDialogView, BigWinDialogMediator>();
            BindViewMediator<CollectibleCellView, CollectibleCellMediator>();
            BindViewMediator<PathFinderCellsView, PathFinderCellsViewMediator>();

            // Meta game FTUE views and the free round FTUE view.
            BindViewMediator<MetagameFTUEView, MetagameFTUEMediator>();
            BindViewMediator<MetagameFTUEDialogSceneView, MetagameFTUEDialogSceneMediator>();
            BindViewMediator<FreeRoundFTUEView, FreeRoundFTUEMediator>();
        }
    }
}

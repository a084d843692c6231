/*
 * Counts how many daub collectibles the player earns in each game and reports that count to
 * analytics at game over. The count resets when cards are ready, rises on each collectible signal,
 * and is sent when the game-over signal fires. The mediator also marks the game as initialized
 * from OnInit until Cleanup.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Main game screen mediator which will control entire game logic.
    /// </summary>
    public class MainGameMediator : VBSceneMediator
    {
        private MainGameView _view;

        [Inject]
        new public MainGameView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] public OnCardsReady onCardsReady { get; set; }

        [Inject] public GameOverSignal onGameOver { get; set; }

        [Inject] public OnDaubCollectible onDaubCollectible { get; set; }

        [Inject] public GameModel gameModel { get; set; }

        [Inject] public VbSendAnalytics vbSendAnalytics { get; set; }

        [Inject] public IContainerManager containerManager { get; set; }

        private int _collectiblesEarned;

        public override void OnInit()
        {
            base.OnInit();
            this.view.InitView();

            // Set true here and false in Cleanup.
            gameModel.isGameInitialized = true;
            onCardsReady.AddListener(this.OnGameStarts);
            onGameOver.AddListener(this.OnGameEnds);
            onDaubCollectible.AddListener(this.OnDaubCollectible);
        }

        private void OnGameStarts()
        {
            containerManager.SendAnalyticSignal(new ScreenAnalyticSignal(containerManager.GetTokenBalance(), containerManager.GetCreditBalance(),
                                        gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "main_game", "play_bingo"));
            // Reset for each game, so a count covers only collectibles since the last
            // OnCardsReady; before the first one it starts at the field default of 0.
            _collectiblesEarned = 0;
        }

        private void OnGameEnds()
        {
            // The count is the single element of the payload array, so three collectibles gives {
            // 3 }.
            VbAnalyticsVO analyticsVO = new VbAnalyticsVO( VB_ANALYTICS_EVENTS.CollectiblesInGame,
                new object[] { _collectiblesEarned });
            vbSendAnalytics.Dispatch(analyticsVO);
        }

        private void OnDaubCollectible(CollectibleDaubVO vo)
        {
            _collectiblesEarned++;
        }


        public override void Cleanup()
        {
            try
            {
                // Cleared first so the game reads as uninitialized even if removing a listener
                // throws.
                gameModel.isGameInitialized = false;

                onCardsReady.RemoveListener(this.OnGameStarts);
                onGameOver.RemoveListener(this.OnGameEnds);
                onDaubCollectible.RemoveListener(this.OnDaubCollectible);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MainGameMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

/*
 * Keeps the boost price labels on the credits view current. On init it asks the container manager
 * whether credits are enabled and hands that flag to the view before InitView, so the view can
 * show or hide its price labels. It then passes in the product, game and boost models that the
 * view prices from. Only when credits are enabled does it subscribe to the bet, card-count,
 * boost-purchase and game-end signals, each of which just calls view.SetCredits to reprice, and it
 * also prices once straight away. Cleanup removes all six listeners whichever way the flag went.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CreditsMediator : VBSceneMediator
    {
        private CreditsView _view;

        [Inject]
        public ProductPurchaseConfigModel productConfigModel
        {
            get; set;
        }

        [Inject]
        public GameModel gameModel
        {
            get; set;
        }

        [Inject]
        public OnBetAmountChanged onBetAmountChanged
        {
            get; set;
        }

        [Inject]
        public OnCardsSelectionChanged onCardsSelectionChanged
        {
            get; set;
        }

        [Inject]
        public BoostsModel boostModel
        {
            get; set;
        }

        [Inject]
        public ExtraBallsPurchasedSignal extraBallsPurchased { get; set; }

        [Inject]
        public SingleDaubBoostPurchasedSignal singleDaubPurchased { get; set; }

        [Inject]
        public ExtraDaubsBoostPurchasedSignal extraDaubPurchased { get; set; }

        [Inject]
        public GameEndCallSignal gameEndSignal { get; set; }

        [Inject]
        private IContainerManager containerManager;

        /// <summary>
        /// Captured once in OnInit; later changes reported by the container manager are not picked
        /// up.
        /// </summary>
        public bool IsCreditsEnabled { get; private set; }

        [Inject]
        public CreditsView view
        {
            get { return _view; }
            set 
            {
                _view = value;
                base.view = _view;
            }
        }

        public override void OnInit()
        {
            base.OnInit();
            IsCreditsEnabled = containerManager.IsCreditsEnabled();
            // Set before InitView because InitView reads it to decide whether the credit labels
            // are shown.
            view.IsCreditsEnabled = IsCreditsEnabled;
            view.InitView();
            // The models are assigned after InitView but before the first SetCredits, which reads
            // all three of them.
            view.productConfigModel = productConfigModel;
            view.gameModel = gameModel;
            view.boostModel = boostModel;
            if (IsCreditsEnabled)
            {
                onBetAmountChanged.AddListener(OnBetAmountChanged);
                onCardsSelectionChanged.AddListener(OnCardSelectionChanged);
                extraBallsPurchased.AddListener(ExtraBallPurchased);
                singleDaubPurchased.AddListener(SingleDaubPurchased);
                extraDaubPurchased.AddListener(ExtraDaubsPurchased);
                gameEndSignal.AddListener(OnGameEnd);
                // First pricing, so the labels match the current bet before any signal fires.
                view.SetCredits();
            }
        }

        /// <summary>
        /// Reprices once a game ends; like the other handlers, this one is only registered when
        /// credits are enabled.
        /// </summary>
        private void OnGameEnd(GameOverDataVO gVO)
        {
            view.SetCredits();
        }

        private void OnBetAmountChanged(long betAmount)
        {
            view.SetCredits();
        }

        private void OnCardSelectionChanged(int cards)
        {
            view.SetCredits();
        }

        private void ExtraBallPurchased()
        {
            view.SetCredits();
        }

        private void SingleDaubPurchased()
        {
            view.SetCredits();
        }

        private void ExtraDaubsPurchased()
        {
            view.SetCredits();
        }

        public override void Cleanup()
        {
            try
            {
                onBetAmountChanged.RemoveListener(OnBetAmountChanged);
                onCardsSelectionChanged.RemoveListener(OnCardSelectionChanged);
                extraBallsPurchased.RemoveListener(ExtraBallPurchased);
                singleDaubPurchased.RemoveListener(SingleDaubPurchased);
                extraDaubPurchased.RemoveListener(ExtraDaubsPurchased);
                gameEndSignal.RemoveListener(OnGameEnd);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CreditsMediator]: Cleanup: Error", e));
            }
        }
    }
}

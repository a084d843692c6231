/*
 * Controls whether the layout change button can be pressed. When cards are ready it enables the
 * button only for three or more selected cards and non-first-time users. During a purchase pause,
 * and on phones while a daub boost or wild ball runs, it disables the button through the view's
 * OnToggle. The view keeps the final say, using the shared gameModel and the isPurchaseStarted
 * flag this mediator sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBLayoutChangeBtnMediator : VBSceneMediator
    {
        private VBLayoutChangeBtnView _view;

        [Inject]
        new public VBLayoutChangeBtnView view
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

        [Inject] public OnCardsReady onCardsReadySignal { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public PauseGameSignal pauseGameSignal { get; set; }
        [Inject] public ResumeGameSignal resumeGameSignal { get; set; }
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public SingleDaubBoostPurchasedSignal SingleDaubBoostPurchasedSignal { get; set; }
        [Inject] public SingleDaubBoostCompleteSignal SingleDaubBoostCompleteSignal { get; set; }
        [Inject] public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal { get; set; }
        [Inject] public ExtraDaubsBoostCompleteSignal extraDaubsBoostCompleteSignal { get; set; }
        [Inject] public WildBallStartSignal WildBallStartSignal { get; set; }
        [Inject] public WildBallCompleteSignal WildBallCompleteSignal { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            this.view.InitView();
            // The view's OnToggle reads gameModel.cardsSelected, so the model has to be set before
            // any toggle reaches it.
            view.gameModel = this.gameModel;
            onCardsReadySignal.AddListener(CardsReady);
            pauseGameSignal.AddListener(OnPauseGame);
            resumeGameSignal.AddListener(OnResumeGame);
            // Boost and wild-ball signals are wired only on phones; Cleanup removes them under the
            // same check.
            if (configModel.isPhone)
            {
                SingleDaubBoostPurchasedSignal.AddListener(DisableSwipeBtn);
                SingleDaubBoostCompleteSignal.AddListener(EnableSwipeBtn);
                extraDaubsBoostPurchasedSignal.AddListener(DisableSwipeBtn);
                extraDaubsBoostCompleteSignal.AddListener(EnableSwipeBtn);
                WildBallStartSignal.AddListener(DisableSwipeBtn);
                WildBallCompleteSignal.AddListener(EnableSwipeBtn);
            }
        }

        private void CardsReady()
        {
            // Fewer than three cards, for example two, leaves the button off and sets UIObjectId
            // to -1; three or more restores the id set in InitView.
            if (gameModel.cardsSelected < 3)
            {
                view.layoutChangeBtn.interactable = false;
                view.UIObjectId = -1;
            }
            else
            {
                // First-time users still see the button but cannot press it.
                view.layoutChangeBtn.interactable = !playerModel.IsFirstTimeUser;
                view.UIObjectId = UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN;
            }
        }
        public void DisableSwipeBtn()
        {
            view.OnToggle(false);
        }

        public void EnableSwipeBtn()
        {
            view.OnToggle(true);
        }

        private void OnResumeGame(ENUM_PAUSE_TYPE pauseType)
        {
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING)
            {
                // The flag is cleared before enabling, because the view ignores enable requests
                // while a purchase is marked as started.
                view.isPurchaseStarted = false;
                EnableSwipeBtn();
            }
        }

        private void OnPauseGame(ENUM_PAUSE_TYPE pauseType)
        {
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING)
            {
                // Set first so later enable requests, such as a boost completing mid-purchase, are
                // ignored until the purchase resumes.
                view.isPurchaseStarted = true;
                DisableSwipeBtn();
            }
        }

        public override void Cleanup()
        {
            onCardsReadySignal.RemoveListener(CardsReady);
            pauseGameSignal.RemoveListener(OnPauseGame);
            resumeGameSignal.RemoveListener(OnResumeGame);
            // Must match the isPhone check in OnInit so the phone-only listeners added there are
            // the ones removed.
            if (configModel.isPhone)
            {
                SingleDaubBoostPurchasedSignal.RemoveListener(DisableSwipeBtn);
                SingleDaubBoostCompleteSignal.RemoveListener(EnableSwipeBtn);
                extraDaubsBoostPurchasedSignal.RemoveListener(DisableSwipeBtn);
                extraDaubsBoostCompleteSignal.RemoveListener(EnableSwipeBtn);
                WildBallStartSignal.RemoveListener(DisableSwipeBtn);
                WildBallCompleteSignal.RemoveListener(EnableSwipeBtn);
            }

            base.Cleanup();
        }
    }
}

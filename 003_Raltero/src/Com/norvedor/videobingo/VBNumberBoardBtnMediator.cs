/*
 * Enables and disables the number board button around purchases and, on phones, around single-daub
 * and extra-daubs boosts and wild balls. Each disable or enable goes straight to the view's
 * OnToggle, so the latest signal wins. Unlike the layout change button, no purchase flag blocks
 * enable requests here.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBNumberBoardBtnMediator : VBSceneMediator
    {
        private VBNumberBoardBtnView _view;

        [Inject]
        new public VBNumberBoardBtnView view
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
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public PauseGameSignal pauseGameSignal { get; set; }
        [Inject] public ResumeGameSignal resumeGameSignal { get; set; }
        [Inject] public SingleDaubBoostPurchasedSignal SingleDaubBoostPurchasedSignal { get; set; }
        [Inject] public SingleDaubBoostCompleteSignal SingleDaubBoostCompleteSignal { get; set; }
        [Inject] public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal { get; set; }
        [Inject] public ExtraDaubsBoostCompleteSignal extraDaubsBoostCompleteSignal { get; set; }
        [Inject] public WildBallStartSignal WildBallStartSignal { get; set; }
        [Inject] public WildBallCompleteSignal WildBallCompleteSignal { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // Pause and resume are wired on every device; only the PURCHASING kind changes the
            // button.
            pauseGameSignal.AddListener(OnPauseGame);
            resumeGameSignal.AddListener(OnResumeGame);
            // Boost and wild-ball listeners are added only on phones, and Cleanup removes them
            // under the same check.
            if (configModel.isPhone)
            {
                SingleDaubBoostPurchasedSignal.AddListener(DisableBoardBtn);
                SingleDaubBoostCompleteSignal.AddListener(EnableBoardBtn);
                extraDaubsBoostPurchasedSignal.AddListener(DisableBoardBtn);
                extraDaubsBoostCompleteSignal.AddListener(EnableBoardBtn);
                WildBallStartSignal.AddListener(DisableBoardBtn);
                WildBallCompleteSignal.AddListener(EnableBoardBtn);
            }
        }

        public void DisableBoardBtn()
        {
            view.OnToggle(false);
        }

        public void EnableBoardBtn()
        {
            view.OnToggle(true);
        }

        private void OnResumeGame(ENUM_PAUSE_TYPE pauseType)
        {
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING)
            {
                // Re-enables without other checks, so a boost that disabled the button during the
                // purchase does not keep it off.
                EnableBoardBtn();
            }
        }

        private void OnPauseGame(ENUM_PAUSE_TYPE pauseType)
        {
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING)
            {
                DisableBoardBtn();
            }
        }

        public override void Cleanup()
        {
            try
            {
                pauseGameSignal.RemoveListener(OnPauseGame);
                resumeGameSignal.RemoveListener(OnResumeGame);
                // Same isPhone check as OnInit so the phone-only listeners are removed exactly as
                // they were added.
                if (configModel.isPhone)
                {
                    SingleDaubBoostPurchasedSignal.RemoveListener(DisableBoardBtn);
                    SingleDaubBoostCompleteSignal.RemoveListener(EnableBoardBtn);
                    extraDaubsBoostPurchasedSignal.RemoveListener(DisableBoardBtn);
                    extraDaubsBoostCompleteSignal.RemoveListener(EnableBoardBtn);
                    WildBallStartSignal.RemoveListener(DisableBoardBtn);
                    WildBallCompleteSignal.RemoveListener(EnableBoardBtn);
                }
                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[VBNumberBoardBtnMediator]: Cleanup: Error", e));
            }
        }
    }
}

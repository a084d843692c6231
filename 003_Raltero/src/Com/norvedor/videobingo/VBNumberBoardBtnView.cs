/*
 * Number board button that, on phones, hides the caller board and slides to resetTransform's x at
 * game over. At game start it slides back to its initial x and reopens the board once that tween
 * completes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class VBNumberBoardBtnView : VBSceneView
    {
        public Button numberBoardBtn;
        public RectTransform resetTransform;
        public CallerBoardView numberBoardView;

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
            CloseNumberBoard(vo.isPhone);

            if (vo.isPhone)
            {
                // The button slides on phones only; the board is hidden before the slide starts.
                LeanTween.moveLocalX(gameObject, resetTransform.localPosition.x, vo.animDuration);
            }
        }

        private void CloseNumberBoard(bool isPhone)
        {
            if (isPhone)
            {
                numberBoardView.HideBoardAnim();
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            if (vo.isPhone)
            {
                // Opening waits for the slide to finish via setOnComplete, so the board appears
                // only after the button is back in place.
                LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration).setOnComplete(() => 
                {
                    OpenNumberBoard(vo);
                });
            }
        }

        private void OpenNumberBoard(GameStartDataVO vo)
        {
            // Only a default load reopens the board; other load types leave it closed.
            if (vo.isPhone && vo.gameLoadType == GameLoadState.GameDefaultLoad)
            {
                numberBoardView.ShowBoardAnim(0.5f);
            }
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            // Snaps x to the reset position without tweening, keeping y and z.
            transform.localPosition = new Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.MAIN_GAME_NUMBER_BOARD_BTN;
            return true;
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            // No card-count or purchase check here; the mediator's latest call decides.
            numberBoardBtn.interactable = val;
        }
    }
}

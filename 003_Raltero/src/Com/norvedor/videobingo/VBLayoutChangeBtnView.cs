/*
 * Layout change button that slides to resetTransform's x on phone game over and back to its
 * initial x on game start, and decides its own interactability from card count and purchase state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class VBLayoutChangeBtnView : VBSceneView
    {
        public Button layoutChangeBtn;
        public RectTransform resetTransform;

        public GameModel gameModel { get; set; }

        public bool isPurchaseStarted { get; set; }

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN;
            isPurchaseStarted = false;
            return true;
        }

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
            if (vo.isPhone)
            {
                LeanTween.moveLocalX(gameObject, resetTransform.localPosition.x, vo.animDuration);
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            if (vo.isPhone)
            {
                LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration);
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

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            // With fewer than three cards the button stays off whatever is requested.
            if (gameModel.cardsSelected < 3)
            {
                layoutChangeBtn.interactable = false;
                return;
            }
            // While a purchase is in progress only disabling passes; OnToggle(true) is ignored
            // until the mediator clears the flag.
            if (!isPurchaseStarted)
            {
                layoutChangeBtn.interactable = val;
            }
            else if (!val)
            {
                layoutChangeBtn.interactable = val;
            }
        }

        public override void Cleanup()
        {
            // Destroys only the Button component, not its GameObject.
            Destroy(layoutChangeBtn);
            base.Cleanup();
        }
    }
}

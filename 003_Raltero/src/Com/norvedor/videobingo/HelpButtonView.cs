/*
 * Help button view that sets its UI object id according to whether it sits on the wager panel or
 * in the main game. It enables or disables the button along with the panel toggle. When a
 * resetTransform is assigned, it slides horizontally between its starting x and that transform's
 * x: it moves out on game over, moves back on game start, and snaps out on a position reset.
 */
using com.norvedor.videobingo;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// A view for the players help button that resets when other props reset.
    /// </summary>
    public class HelpButtonView : VBSceneView
    {
        public Button helpButton;
        public bool isWagerPanel = false;
        public RectTransform resetTransform;
        
        public override bool InitView()
        {
            base.InitView();
            if (isWagerPanel)
            {
                UIObjectId = UIConstants.WAGER_SCREEN_HELP_BUTTON;
            }
            else
            {
                UIObjectId = UIConstants.MAIN_GAME_HELP_BUTTON;
            }

            return true;
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            helpButton.interactable = val;
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            if (resetTransform != null)
            {
                // Only x is taken from resetTransform; y and z stay where they are.
                transform.localPosition = new Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }
        }

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
            if (resetTransform != null)
            {
                LeanTween.moveLocalX(gameObject, resetTransform.localPosition.x, vo.animDuration);
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            if (resetTransform != null)
            {
                // initPosition comes from the base view; the tween returns to its x over the
                // duration given in the start data.
                LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration);
            }

        }
    }
}

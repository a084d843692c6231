/*
 * Play button view that registers the wager-screen play id on init and ties the play button's
 * interactable state to the view's toggle; the other buttons and the panel are read by
 * PlayButtonMediator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class PlayButtonView : VBSceneView
    {
        public GameObject betIncreasePanel;
        public Button playButton;
        public Button changeBetButton;
        public Button continueButton;
        public int minBet;

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.WAGER_SCREEN_PLAY_BINGO;
            return true;
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            playButton.interactable = val;
        }
    }
}

/*
 * Holds the bet panel's buttons and amount label for its mediator. OnToggle sets both buttons
 * together. ShowFreeGameUI uses it to lock them before replacing the formatted amount with a fixed
 * free-round label. Cleanup removes the Image component from the panel before the base cleanup.
 */
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class BetPanelView : VBSceneView
    {
        public Button plusBtn;
        public Button minusBtn;
        public Text text;

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.WAGER_SCREEN_BET_PER_CARD_PANEL;
            return true;
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            plusBtn.interactable = val;
            minusBtn.interactable = val;
        }

        public void OnBetAmountChanged(long amount)
        {
            text.text = Utility.FormatNumber((ulong)amount);
        }

        public void ShowFreeGameUI()
        {
            OnToggle(false);
            text.text = "Free Round";
        }

        public override void Cleanup()
        {
            UnityEngine.Object.Destroy(gameObject.GetComponent<Image>());
            base.Cleanup();
        }
    }
}

/*
 * Shows which boosts are picked on the wager screen's boost panel by switching child tag images
 * under four buttons. UpdateStateFromModel rebuilds the display from the injected game model. It
 * first clears every tag, then either lets a combo selection take over or marks each picked single
 * boost through SetSelected. SetSelected hands combo presses to SetSelectedAll, and otherwise
 * clears the other single-boost tags first unless multiple selection is allowed. gameModel must be
 * assigned before UpdateStateFromModel runs, while InitView needs only the four button references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class BoostsPanelView : VBSceneView
    {
        /// <summary>
        /// Child object names looked up under each button with transform.Find; if a button lacks
        /// the matching child, Find returns null and the following .gameObject access throws.
        /// </summary>
        private static string COMBO_TAG = "Image - ComboTag";
        private static string SELECTED_TAG = "Image - SelectedTag";

        public Button wildBallBtn;
        public Button extraPatternBtn;
        public Button bonusPatternBtn;
        public Button comboBtn;

        public GameModel gameModel { get; set; }
        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.WAGER_SCREEN_BOOSTS_SELECTION_PANEL;
            // Starts with no tags shown, so the panel reflects no selection until
            // UpdateStateFromModel is called.
            SetSelectedAll(false);
            return true;
        }

        public override void Cleanup()
        {
            // Destroys the Button components rather than their GameObjects, then the panel's own
            // Image, before base cleanup runs.
            Destroy(wildBallBtn);
            Destroy(extraPatternBtn);
            Destroy(bonusPatternBtn);
            Destroy(comboBtn);
            Destroy(gameObject.GetComponent<Image>());
            base.Cleanup();
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            wildBallBtn.interactable = val;
            extraPatternBtn.interactable = val;
            bonusPatternBtn.interactable = val;
            comboBtn.interactable = val;
        }

        public void UpdateStateFromModel()
        {
            SetSelectedAll(false);
            // A combo selection wins: its tags are drawn and the single-boost flags are not looked
            // at, even when they are also set.
            if (gameModel.isComboSelected)
            {
                SetSelected(comboBtn, gameModel.isComboSelected);
                return;
            }

            // Checked in the order wild ball, bonus pattern, extra pattern. When multiple
            // selection is off, each call clears the other selected tags, so the last one wins:
            // with wild ball and extra pattern both set, only extra pattern shows as selected.
            if (gameModel.isWildBallSelected)
            {
                SetSelected(wildBallBtn, gameModel.isWildBallSelected, gameModel.allowMultipleBoostSelection);
            }
            if (gameModel.isBonusPatternSelected)
            {
                SetSelected(bonusPatternBtn, gameModel.isBonusPatternSelected, gameModel.allowMultipleBoostSelection);
            }
            if (gameModel.isExtraPatternSelected)
            {
                SetSelected(extraPatternBtn, gameModel.isExtraPatternSelected, gameModel.allowMultipleBoostSelection);
            }
        }

        private void SetSelectedAll(bool state)
        {
            wildBallBtn.transform.Find(COMBO_TAG).gameObject.SetActive(state);
            extraPatternBtn.transform.Find(COMBO_TAG).gameObject.SetActive(state);
            bonusPatternBtn.transform.Find(COMBO_TAG).gameObject.SetActive(state);

            // The conditional evaluates to false for either value of state, so these selected tags
            // are switched off here in every case; with state true the three single boosts show
            // combo tags instead.
            wildBallBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(state ? !state : state);
            extraPatternBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(state ? !state : state);
            bonusPatternBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(state ? !state : state);

            comboBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(state);
        }

        public void SetSelected(Button btn, bool state, bool allowMultipleSelection = false)
        {
            if (btn == comboBtn)
            {
                SetSelectedAll(state);
                return;
            }

            // Single-choice mode clears every single-boost selected tag, so only btn's tag can
            // remain on after the next line.
            if (!allowMultipleSelection)
            {
                wildBallBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(false);
                extraPatternBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(false);
                bonusPatternBtn.transform.Find(SELECTED_TAG).gameObject.SetActive(false);
            }

            btn.transform.Find(SELECTED_TAG).gameObject.SetActive(state);
        }
    }
}

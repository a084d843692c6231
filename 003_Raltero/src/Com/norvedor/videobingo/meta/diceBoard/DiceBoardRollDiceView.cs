/*
 * Passive view for the dice widget. It toggles the tap prompt, the "get more" text, the tap button
 * and the whole widget, and writes collectible progress. All decisions about when to do this come
 * from DiceBoardRollDiceMediator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardRollDiceView : VBSceneView
    {
        public GameObject tapToRoll;
        public GameObject getMore;
        public Text CollectibleForRollText;
        public SkeletonAnimation DiceAnim;
        public Button TapButton;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void ShowTapToRoll(bool show)
        {
            tapToRoll.SetActive(show);
        }

        public void ShowGetMoreText(bool show)
        {
            getMore.SetActive(show);
        }

        internal void ShowDice(bool show)
        {
            // Deactivates the whole GameObject, which also hides the tap button and dice animation
            // beneath it.
            gameObject.SetActive(show);
        }

        public void ToggleTapButton(bool tog)
        {
            TapButton.interactable = tog;
        }

        public void SetCollectibleInfo(int count, int required)
        {
            if (CollectibleForRollText != null)
            {
                // For example, count 3 and required 10 give "3/10"; the text is skipped when no
                // Text is assigned.
                CollectibleForRollText.text = count + "/" + required;
            }
        }

        public override void Cleanup()
        {
            try
            {
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardRollDiceView]: Cleanup: Error: ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

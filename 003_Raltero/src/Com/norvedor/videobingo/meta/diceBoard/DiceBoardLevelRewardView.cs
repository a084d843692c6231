/*
 * Dialog view for the level reward, showing a coin amount and a close button. It is deactivated in
 * InitView and only active between OnShow and OnHide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardLevelRewardView : DialogSceneView
    {
        public Text TxtReward;
        public Button BtnClose;

        public override bool InitView()
        {
            base.InitView();
            gameObject.SetActive(false);
            return true;
        }

        internal void SetAwardText(long award)
        {
            // The long award is cast to ulong for FormatNumber and shown as the formatted number
            // followed by " Coins".
            TxtReward.text = string.Format("{0} Coins", Utility.FormatNumber((ulong)award));
        }

        public override void OnShow()
        {
            base.OnShow();
            gameObject.SetActive(true);
        }

        public override void OnHide()
        {
            base.OnHide();
            gameObject.SetActive(false);
        }

        public override void Cleanup()
        {
            try
            {
                // Destroy on the Button destroys only that component, not its GameObject.
                Destroy(BtnClose);
                BtnClose = null;
            }
            catch (System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[DiceBoardLevelRewardView]: Cleanup: Error : ", ex));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

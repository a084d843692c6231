/*
 * View of the level reward dialog: a reward text and a close button. It starts inactive and is
 * activated and deactivated alongside the base show and hide calls.
 */
using UnityEngine.UI;
using System;

using com.norvedor.videobingo.common;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MysteryLevelRewardView : DialogSceneView
    {
        public Text TxtReward;
        public Button BtnClose;

        public override bool InitView()
        {
            base.InitView();
            gameObject.SetActive(false);
            return true;
        }

        #region INIT
        internal void SetAwardText(long award)
        {
            // Writes the formatted number followed by " Coins". The long is cast to ulong, so the
            // award is expected to be non-negative.
            TxtReward.text = string.Format("{0} Coins", Utility.FormatNumber((ulong)award));
        }
        #endregion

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

        #region Cleanup
        public override void Cleanup()
        {
            try
            {
                // Destroy on a Button removes only that component, not its GameObject.
                Destroy(BtnClose);
                BtnClose = null;
            }
            catch (Exception e)
            {
				VBLog.LogHandledException(new LogException("[MysteryLevelRewardView]: " + "Cleanup" + ": " + "Error", e));
			}
            finally
            {
                base.Cleanup();
            }
        }
        #endregion
    }
}

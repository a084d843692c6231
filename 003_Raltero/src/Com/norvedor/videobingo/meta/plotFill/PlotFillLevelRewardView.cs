using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.plotFill
{
    /// <summary>
    /// The dialog's GameObject starts inactive and is toggled by OnShow and OnHide.
    /// </summary>
    public class PlotFillLevelRewardView : DialogSceneView
    {
        public Text TxtReward;
        public Button BtnClose;

        /// <summary>
        /// Inits the view.
        /// Used when the view is instantiated
        /// </summary>
        public override bool InitView()
        {
            base.InitView();
            // Starts hidden so the dialog appears only through OnShow.
            gameObject.SetActive(false);
            return true;
        }

        internal void SetAwardText(long award)
        {
            // Formats the award as for example "1,000 Coins", depending on Utility.FormatNumber.
            // The ulong cast wraps negative values.
            TxtReward.text = string.Format("{0} Coins", Utility.FormatNumber((ulong)award));
        }

        /// <summary>
        /// Shows the view
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides the view
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Cleanup the view.
        /// Used when the view is destroyed
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                // Destroying a Button destroys only the component, not its GameObject.
                Destroy(BtnClose);

                BtnClose = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException(" [PlotFillLevelRewardView]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

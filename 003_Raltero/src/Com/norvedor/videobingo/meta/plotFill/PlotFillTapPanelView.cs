/*
 * Holds the tap panel's UI: a collectible count text, the tap button, the tap-to-sow and get-more
 * prompts, and a loading spinner transform. Its methods only toggle these objects or set text,
 * while PlotFillTapPanelMediator decides when to call them.
 */
using UnityEngine;
using UnityEngine.UI;
using FrameLib;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillTapPanelView : VBSceneView
    {
        public Text CollectibleForTapText = null;
        public Button TapButton;
        public GameObject Info_TapToSow;
        public GameObject Info_GetMore;
        /// <summary>
        /// Rotated by the mediator's Update; the view only holds the reference.
        /// </summary>
        public RectTransform LoadingObj;

        /// <summary>
        /// Inits the view.
        /// Used when the view is instantiated
        /// </summary>
        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void ShowTapToSow(bool show)
        {
            this.Info_TapToSow.SetActive(show);
        }

        public void ShowGetMoreText(bool show)
        {
            this.Info_GetMore.SetActive(show);
        }

        /// <summary>
        /// Show/hide tap panel
        /// </summary>
        internal void ShowTapPanel(bool show)
        {
            this.gameObject.SetActive(show);
        }

        public void ToggleTapButton(bool tog)
        {
            this.TapButton.interactable = tog;
        }

        /// <summary>
        /// Writes "count/required", so 7 and 10 give "7/10"; it does nothing when no text is
        /// assigned.
        /// </summary>
        public void SetCollectibleInfo(int count, int required)
        {
            if (this.CollectibleForTapText != null)
            {
                CollectibleForTapText.text = count + "/" + required;
            }
        }

        /// <summary>
        /// Destroys the view
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillTapPanelView]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

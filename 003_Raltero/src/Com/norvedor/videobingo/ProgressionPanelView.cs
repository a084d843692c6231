/*
 * Shows the meta-game progression button and its count text or progress bar, and turns a button
 * click into ShowMetaGameSignal for its mediator to handle. The isWagerPanel flag picks which UI
 * id it registers. On phones it slides horizontally between its start position and resetTransform
 * on game start and game over. Count text is built in UpdateCount and bar fill is set in
 * updateProgress, and both skip the bar when none is assigned.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class ProgressionPanelView : VBSceneView
    {
        public bool isWagerPanel;
        [SerializeField] Text _progressTxt;
        public Button progressionBtn;
        public GameObject counterPanel;
        public RectTransform resetTransform;
        public Image progressBar;

        /// <summary>
        /// Set by ProgressionPanelMediator before InitView and on option signals; it decides the
        /// initial text format.
        /// </summary>
        public E_Metagame_Button_Options btnOption { get; set; }

        /// <summary>
        /// Created inline so the listener added in InitView has a target; Cleanup sets it to null.
        /// </summary>
        public Signal ShowMetaGameSignal = new Signal();

        public override bool InitView()
        {
            base.InitView();
            if (isWagerPanel)
            {
                UIObjectId = UIConstants.WAGER_SCREEN_META_GAME_BUTTON;
            }
            else
            {
                UIObjectId = UIConstants.MAIN_GAME_META_GAME_BTN;
            }
            // A progress-bar option starts with UpdateCount(0, 0), which shows "0/0" when a bar is
            // assigned and "0" when not.
            if(btnOption != E_Metagame_Button_Options.ProgressBar)
            {
                SetCollectibleText("0");
            }
            else
            {
                UpdateCount(0, 0, false, "");
            }
            // The lambda cannot be removed by reference, so Cleanup clears all of the button's
            // listeners instead.
            progressionBtn.onClick.AddListener(() => { ShowMetaGameSignal.Dispatch(); });
            return true;
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            if(vo.isPhone){
                LeanTween.moveLocalX(this.gameObject, initPosition.x, vo.animDuration);
            }
        }

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);

            if(vo.isPhone){
                LeanTween.moveLocalX(this.gameObject, resetTransform.localPosition.x, vo.animDuration);
            }
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            if(resetTransform != null){
                // Snaps only the x position to resetTransform and keeps y and z. This is the same
                // target the phone game-over slide ends at.
                this.transform.localPosition = new Vector3(resetTransform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            progressionBtn.interactable = val;
        }

        public void UpdateCount(int count, int required, bool showActualCount, string info = "")
        {
            // The cap of 999 applies first, then the clamp to required, but only when
            // showActualCount is false. Example: count 1500, required 2000 and showActualCount
            // true give "999/2000"; count 12, required 10 and false give "10/10".
            if (count > 999)
            {
                count = 999;
            }
            if (progressBar == null)
            {
                SetCollectibleText(count.ToString());
            }
            else
            {
                // A non-empty info string replaces the count text entirely.
                if (string.IsNullOrEmpty(info))
                {
                    if (!showActualCount && count > required) {
                        count = required;
                    }

                    SetCollectibleText(count.ToString() + "/" + required.ToString());
                }
                else
                {
                    SetCollectibleText(info);
                }
            }
        }

        public void SetCollectibleText(string inText)
        {
            _progressTxt.text = inText;
        }

        public void ShowCounterPanel()
        {
            if (counterPanel != null)
            {
                counterPanel.SetActive(true);
            }
        }

        public void HideCounterPanel ()
        {
            if (counterPanel != null)
            {
                counterPanel.SetActive(false);
            }
        }

        internal void updateProgress(float percentage)
        {
            if (progressBar != null)
                progressBar.fillAmount = percentage;
        }

		/// <summary>
		/// Shows or hides each assigned child element rather than the panel object, so the panel
		/// itself stays active.
		/// </summary>
		public void ToggleView(bool status)
		{
            if (_progressTxt != null) {
                _progressTxt.gameObject.SetActive(status);
            }

            if (progressionBtn != null) {
                progressionBtn.gameObject.SetActive(status);
            }

            if (resetTransform != null) {
                resetTransform.gameObject.SetActive(status);
            }

            if (progressBar != null) {
                progressBar.gameObject.SetActive(status);
            }
		}

        public override void Cleanup()
        {
            try
            {
                Destroy(_progressTxt);
                Destroy(progressionBtn);
                if (progressBar != null) {
                    Destroy(progressBar);
                }
                progressionBtn.onClick.RemoveAllListeners();
                ShowMetaGameSignal = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressionPanelView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

    }
}

/*
 * Runs the plot-fill tap panel. It shows collected versus required collectibles and enables the
 * tap button only when the collection count meets the level's requirement. A tap disables the
 * button along with the back and help buttons, dispatches onTapPanelClickedSignal and starts a
 * spinner. Update rotates the spinner each frame until onUpdateLevelSignal sets stopLoading; it
 * then hides the spinner and dispatches startFarmAnimSignal. onTapCompleteSignal either resets the
 * panel when the level is done or recomputes its state. New and returning users differ in which
 * handler refreshes that state.
 */
using com.belvevio.spinSystems;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class PlotFillTapPanelMediator : VBSceneMediator
    {
        private PlotFillTapPanelView _view;

        [Inject]
        public new PlotFillTapPanelView view
        {
            get { return _view; }
            set { _view = value; base.view = _view; }
        }

        [Inject]
        public MetaPlotFillModel plotFillModel
        {
            get;
            set;
        }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel
        {
            get;
            set;
        }

        [Inject]
        public ProcessPlotFillSpinResult processResult { get; set; }

        [Inject]
        public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }

        [Inject]
        public OnUpdateLevelSignal onUpdateLevelSignal { get; set; }

        [Inject]
        public OnTapPanelClickedSignal onTapPanelClickedSignal { get; set; }

        [Inject]
        public OnTapCompleteSignal onTapCompleteSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

        [Inject]
        public StartFarmAnimSignal startFarmAnimSignal { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        /// <summary>
        /// A click sets CheckForLoading true and stopLoading false, OnUpdateTapResult sets
        /// stopLoading true, and the next Update consumes the pair and calls ProcessTapResult once.
        /// </summary>
        bool stopLoading = true;

        bool CheckForLoading = false;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();

            view.TapButton.onClick.AddListener(OnTapPanelClicked);
            this.view.ShowTapPanel(false);
            this.onLoadNewLevelSignal.AddListener(OnLoadNewLevel);
            this.onUpdateLevelSignal.AddListener(OnUpdateTapResult);
            this.onTapCompleteSignal.AddListener(OnTapComplete);
            this.processResult.AddListener(ProcessSpinResult);
            this.onTLCCompleteSignal.AddListener(OnTLCComplete);
        }

        /// <summary>
        /// Process sping result when spin result is received from the server
        /// </summary>
        private void ProcessSpinResult()
        {
            // New users get a panel with all prompts and the button off; returning users have
            // their tap state set in OnLoadNewLevel.
            if (playerModel.IsUserNewToMetagame)
            {
                ResetTapPanelState();
                view.ShowTapPanel(true);
            }
        }

        private void OnLoadNewLevel()
        {
            this.view.ShowTapPanel(!this.plotFillModel.isMetaGameComplete);

            if (!this.plotFillModel.isMetaGameComplete)
            {
                UpdateLevelInfo();
                // New users instead get their tap state later, in OnUpdateTapResult.
                if (!playerModel.IsUserNewToMetagame)
                {
                    UpdateTapPanelState();
                }
            }
        }

        void OnTapPanelClicked()
        {
            // Disabled first, so a second click cannot dispatch again while the spinner runs.
            this.view.ToggleTapButton(false);

            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("Click", false);

            //Disable back button
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;

            onTapPanelClickedSignal.Dispatch(true);

            view.ShowTapToSow(false);
            view.LoadingObj.gameObject.SetActive(true);

            CheckForLoading = true;
            stopLoading = false;
        }

        public void OnUpdateTapResult()
        {
            UnityEngine.Debug.LogWarning("TAP PANEL   ::::   OnUpdateTapResult()");
            UpdateLevelInfo();
            if (playerModel.IsUserNewToMetagame)
            {
                UpdateTapPanelState();
            }
            // This ends the spinner on the next Update only if a tap started it; otherwise
            // CheckForLoading is false and the flag just waits.
            stopLoading = true;
        }

        private void Update()
        {
            if (CheckForLoading)
            {
                if (stopLoading)
                {
                    CheckForLoading = false;
                    ProcessTapResult();
                }
                else
                {
                    // Spins at 200 degrees per second clockwise around z, kept frame-rate
                    // independent by deltaTime.
                    view.LoadingObj.Rotate(0, 0, -200 * UnityEngine.Time.deltaTime);
                }
            }
        }

        void ProcessTapResult()
        {
            OnTapLoadingComplete();
            // Refreshes the count text once more after the spinner stops.
            UpdateLevelInfo();
        }

        public void OnTapLoadingComplete()
        {
            this.view.LoadingObj.gameObject.SetActive(false);

            this.startFarmAnimSignal.Dispatch();
        }

        public void UpdateTapPanelState()
        {
            // Example: with a requirement of 10, 12 collectibles show the tap-to-sow prompt and
            // enable the button, while 7 show the get-more text and keep it off. The spinner is
            // hidden either way.
            int requiredCollectibles = this.plotFillModel.GetCollectiblesRequiredForLevel(this.plotFillModel.currentLevel);

            if (this.collectionsModel.GetCollectiblesCount() >= requiredCollectibles)
            {
                view.ShowTapToSow(true);
                view.ToggleTapButton(true);
                view.ShowGetMoreText(false);
                view.LoadingObj.gameObject.SetActive(false);
            }
            else
            {
                view.ShowGetMoreText(true);
                view.ShowTapToSow(false);
                view.ToggleTapButton(false);
                view.LoadingObj.gameObject.SetActive(false);
            }
        }

        void ResetTapPanelState()
        {
            view.ShowTapToSow(false);
            view.ToggleTapButton(false);
            view.ShowGetMoreText(false);
        }

        void UpdateLevelInfo()
        {
            // Reads the count from CollectionsModel on every call, so the text follows the latest
            // collection state.
            view.SetCollectibleInfo(this.collectionsModel.GetCollectiblesCount(), this.plotFillModel.GetCollectiblesRequiredForLevel(this.plotFillModel.currentLevel));
        }

        void OnTapComplete()
        {
            if (this.plotFillModel.isLevelComplete)
            {
                //Reset the tap panel since the level is done
                ResetTapPanelState();
                return;
            }
            else
            {
                UpdateTapPanelState();
            }
        }

        public void OnTLCComplete()
        {
            this.view.ShowTapPanel(false);
        }

        /// <summary>
        /// Unregister all signals
        /// </summary>
        public override void Cleanup()
        {
            // Removal sits inside try so that base.Cleanup in finally still runs if any removal
            // throws.
            try
            {
                view.TapButton.onClick.RemoveListener(OnTapPanelClicked);
                this.onLoadNewLevelSignal.RemoveListener(OnLoadNewLevel);
                this.onUpdateLevelSignal.RemoveListener(OnUpdateTapResult);
                this.onTapCompleteSignal.RemoveListener(OnTapComplete);
                this.onTLCCompleteSignal.RemoveListener(OnTLCComplete);
                this.processResult.RemoveListener(ProcessSpinResult);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException(" [PlotFillTapPanelMediator]: Cleanup: Error : ", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

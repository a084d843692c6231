/*
 * Connects the caller speed and pause panel to the game's signals and models. OnInit first lets
 * the view build its own signal, then subscribes view handlers to the caller and boost signals and
 * its own handlers to the speed buttons and pause toggle. Button presses change
 * callerModel.speedIndex or the pause state, dispatch CallerSpeedUpdate or CallerPauseStateUpdate,
 * and report an analytics event built from balances in containerManager and session data in
 * gameModel. Cleanup removes the same listeners that OnInit adds, so the two lists must be changed
 * together.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CallerSpeedControlMediator : VBSceneMediator
    {
        /// <summary>
        /// Typed reference to the injected view; the setter also hands it to the base mediator, so
        /// both refer to the same object.
        /// </summary>
        private CallerSpeedControlView _view;
        [Inject]
        public CallerSpeedControlView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public CallerSpeedChanged CallerSpeedChanged { get; set; }

        [Inject]
        public OnResumeBallCaller OnResumeBallCaller { get; set; }

        [Inject]
        public OnPauseBallCaller OnPauseBallCaller { get; set; }

        [Inject]
        public WildBallStartSignal WildBallStartSignal { get; set; }

        [Inject]
        public WildBallCompleteSignal WildBallCompleteSignal { get; set; }

        [Inject]
        public SingleDaubBoostPurchasedSignal SingleDaubBoostPurchasedSignal { get; set; }

        [Inject]
        public SingleDaubBoostCompleteSignal SingleDaubBoostCompleteSignal { get; set; }

        [Inject]
        public CallerSpeedUpdate CallerSpeedUpdate { get; set; }

        [Inject]
        public CallerPauseStateUpdate CallerPauseStateUpdate { get; set; }

        [Inject]
        public OnCardsReady OnCardsReady { get; set; }

        [Inject]
        public OnRollOutAllBalls onRollOutAllBalls { get; set; }

        [Inject]
        public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

        [Inject]
        public IContainerManager containerManager { get; set; }

        /// <summary>
        /// Injected into a public field rather than a property, and read only when analytics events
        /// are built.
        /// </summary>
        [Inject]
        public GameModel gameModel;

        public override void OnInit()
        {
            base.OnInit();

            // InitView assigns a new Signal to onGamestartAnim, so the listener below must be
            // added after this call or it would sit on a signal that is then replaced.
            view.InitView();

            // Sets minus and plus from the stored index before any click; for example, index 0
            // disables minus.
            UpdateButtonState(callerModel.speedIndex);
            view.onGamestartAnim.AddListener(OnGameStartAnim);
            CallerSpeedChanged.AddListener(view.OnCallerSpeedChanged);
            OnResumeBallCaller.AddListener(view.OnResumeBallCaller);
            OnPauseBallCaller.AddListener(view.OnPauseBallCaller);
            // Each of these four signals flips the pause toggle's interactable state instead of
            // setting it, so a start followed by its matching complete restores the earlier state.
            WildBallStartSignal.AddListener(view.TogglePauseButtonInteractable);
            WildBallCompleteSignal.AddListener(view.TogglePauseButtonInteractable);
            SingleDaubBoostPurchasedSignal.AddListener(view.TogglePauseButtonInteractable);
            SingleDaubBoostCompleteSignal.AddListener(view.TogglePauseButtonInteractable);
            OnCardsReady.AddListener(OnCardsReadySignal);
            onRollOutAllBalls.AddListener(OnAllBallsRollOut);

            view.speedMinus.onClick.AddListener(OnSpeedMinus);
            view.speedPlus.onClick.AddListener(OnSpeedPlus);
            view.stateToggle.onValueChanged.AddListener(OnPause);

            // Syncs the speed bars and pause/resume graphics with the model once, because the
            // signals above only report later changes.
            view.OnCallerSpeedChanged(callerModel.speedIndex);
            view.UpdateToggleState(callerModel.isPaused);
        }

        protected override void OnToggleInteraction(InteractionVO vo)
        {
            base.OnToggleInteraction(vo);

            // Only when interaction is turned on: minus and plus are derived again from
            // speedIndex, so the button at the end of the range stays disabled.
            if (vo.value)
                UpdateButtonState(callerModel.speedIndex);
        }

        private void OnCardsReadySignal()
        {
            // Unity's Toggle raises onValueChanged when isOn actually changes, so if the toggle
            // was on this also runs OnPause(false), which sends a RESTART event and a BUTTON
            // resume.
            view.stateToggle.isOn = false;
        }

        private void UpdateButtonState(int currentSpeedIndex)
        {
            // With speedList.Count of 5, index 0 disables only minus, index 4 disables only plus,
            // and indexes 1 to 3 enable both.
            view.speedMinus.interactable = currentSpeedIndex > 0;
            view.speedPlus.interactable = currentSpeedIndex < callerModel.speedList.Count - 1;
        }

        private void OnSpeedMinus()
        {            
            // Decrements the model in place unless it is already at 0; at 0 the index stays 0, but
            // the update and a -1 analytics event are still sent.
            int index = callerModel.speedIndex <= 0 ? callerModel.speedIndex : --callerModel.speedIndex;
            UpdateButtonState(index);

            //Change Caller Speed to Index, -1 aka down
            CallerSpeedUpdate.Dispatch(index);

            //Callback to Analytics for Speed Change - Down (-1)
            SendSpeedAnalyticEvent(-1,callerModel.speedIndex);
        }

        private void OnSpeedPlus()
        {
            // With 5 speeds, index 3 becomes 4 and plus is then disabled; at 4 nothing changes,
            // but the update and a +1 event still go out.
            int index = callerModel.speedIndex >= (callerModel.speedList.Count - 1) ? callerModel.speedIndex : ++callerModel.speedIndex;
            UpdateButtonState(index);

            //Change Caller Speed to Index, 1 aka up
            CallerSpeedUpdate.Dispatch(index);

            //Callback to Analytics for Speed Change - Up(1)
            SendSpeedAnalyticEvent(1, callerModel.speedIndex);
        }

        private void OnPause(bool state)
        {
            if (state)
            {
                SendPauseAnalyticEvent("PAUSE");
            }
            else
            {
                SendPauseAnalyticEvent("RESTART");
            }
            
            // true pauses and false resumes; BUTTON tags the player's toggle, unlike DEFAULT from
            // view pause/resume and WILDBALL from the wild ball flow.
            CallerPauseStateUpdate.Dispatch(state, ENUM_CALLER_PAUSE_TYPE.BUTTON);
        }

        protected override void OnPauseView()
        {
            base.OnPauseView();
            // View pause and resume are tagged DEFAULT rather than BUTTON.
            CallerPauseStateUpdate.Dispatch(true, ENUM_CALLER_PAUSE_TYPE.DEFAULT);
        }

        protected override void OnResumeView()
        {
            base.OnResumeView();
            CallerPauseStateUpdate.Dispatch(false, ENUM_CALLER_PAUSE_TYPE.DEFAULT);
        }

        private void OnAllBallsRollOut()
        {
            // Disables both speed buttons and the pause toggle once the balls have rolled out.
            view.OnToggle(false);
        }

        private void OnGameStartAnim()
        {
            // The view raises onGamestartAnim only for a default game load, so only then is the
            // caller resumed here.
            CallerPauseStateUpdate.Dispatch(false, ENUM_CALLER_PAUSE_TYPE.BUTTON);
        }

        /// <summary>
        /// speedChange is the direction (-1 or +1) and speedValue is the model index after the
        /// change; balances are read at send time.
        /// </summary>
        public void SendSpeedAnalyticEvent(int speedChange,int speedValue)
        {
            containerManager.SendAnalyticSignal(new CallerSpeedAnalyticsSignal(containerManager.GetTokenBalance(),
           containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID,speedValue,speedChange));
        }

        /// <summary>
        /// eventcode is PAUSE or RESTART, as chosen in OnPause.
        /// </summary>
        public void SendPauseAnalyticEvent(string eventcode)
        {
            containerManager.SendAnalyticSignal(new CallerPauseAnalyticSignal(eventcode, 
                containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID));
        }

        public override void Cleanup()
        {
            // The removals run inside try so that a failure is logged, and finally makes
            // base.Cleanup run even then.
            try
            {
                view.onGamestartAnim.RemoveListener(OnGameStartAnim);
                CallerSpeedChanged.RemoveListener(view.OnCallerSpeedChanged);
                OnResumeBallCaller.RemoveListener(view.OnResumeBallCaller);
                OnPauseBallCaller.RemoveListener(view.OnPauseBallCaller);
                WildBallStartSignal.RemoveListener(view.TogglePauseButtonInteractable);
                WildBallCompleteSignal.RemoveListener(view.TogglePauseButtonInteractable);
                SingleDaubBoostPurchasedSignal.RemoveListener(view.TogglePauseButtonInteractable);
                SingleDaubBoostCompleteSignal.RemoveListener(view.TogglePauseButtonInteractable);
                OnCardsReady.RemoveListener(OnCardsReadySignal);
                onRollOutAllBalls.RemoveListener(OnAllBallsRollOut);

                view.speedMinus.onClick.RemoveListener(OnSpeedMinus);
                view.speedPlus.onClick.RemoveListener(OnSpeedPlus);
                view.stateToggle.onValueChanged.RemoveListener(OnPause);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[CallerSpeedControlMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

/*
 * Holds the end-of-game panel's Continue and Menu buttons and its countdown label, turning button
 * clicks into signals for its mediator. Each click first dispatches stopTimerSignal and then its
 * own click signal, so the countdown is stopped and reset before the round-ending handler runs.
 */
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class GameEndPanelView : VBSceneView
    {

        #region Properties

        public Button continueBtn;
        public Button menuBtn;
        public Text countDown;
        private int _timeRemaining;

        #endregion

        #region Signals

        public Signal clickedContinueSignal;
        public Signal clickedMenuSignal;
        public Signal startTimerSignal;
        public Signal stopTimerSignal;

        #endregion

        #region Constants

        private const string GAME_END_UPDATE_TIMER = "com.norvedor.videobingo.gameEndUpdateTimer";
        
        #endregion

        #region UI Callbacks

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            // Both buttons follow the interaction state; the mediator then re-locks Continue for
            // first-time users.
            continueBtn.interactable = val;
            menuBtn.interactable = val;
        }

        #endregion

        #region VBSceneView implementations

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.MAIN_GAME_GAME_END_PANEL;
            // New signals are created on every InitView, so any listener added before this call
            // would be lost.
            clickedContinueSignal = new Signal();
            clickedMenuSignal = new Signal();
            startTimerSignal = new Signal();
            stopTimerSignal = new Signal();
            continueBtn.onClick.AddListener(this.OnClickContinue);
            menuBtn.onClick.AddListener(this.OnClickMenu);
            return true;
        }

        public override void Cleanup()
        {
            try
            {
                // Removes the coroutine manager registered under the key the mediator's countdown
                // uses.
                CoroutineManager.RemoveManager(GAME_END_UPDATE_TIMER);
                clickedContinueSignal = null;
                clickedMenuSignal = null;
                startTimerSignal = null;
                stopTimerSignal = null;
                continueBtn.onClick.RemoveAllListeners();
                menuBtn.onClick.RemoveAllListeners();

                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[GameEndPanelView]: Cleanup: Error", e));
            }
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
        }

        #endregion

        #region Button Actions

        /// <summary>
        /// Dispatches game restart signal.
        /// </summary>
        private void OnClickContinue()
        {
            // The stop signal goes first so the timer is reset before the continue handler
            // dispatches game over.
            stopTimerSignal.Dispatch();
            clickedContinueSignal.Dispatch();
        }


        /// <summary>
        /// Stops the timer and dispatches the menu signal.
        /// </summary>
        private void OnClickMenu()
        {
            stopTimerSignal.Dispatch();
            clickedMenuSignal.Dispatch();
        }
        #endregion

        public void TogglePanel(bool val)
        {
            gameObject.SetActive(val);
        }

        public void UpdateCountdownText(int timeVal)
        {
            // Only seconds are shown, with a zero pad below 10: 7 gives "Game Ends in 00:07 Secs"
            // and 45 gives "Game Ends in 00:45 Secs".
            string minStr = timeVal < 10 ? "Game Ends in 00:0" : "Game Ends in 00:";
            countDown.text = $"{minStr}{timeVal} Secs";
        }
    }
}

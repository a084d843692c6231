/*
 * Holds the UI parts of the caller speed panel and turns mediator calls into visible state: lit
 * speed bars, the pause/resume graphics and whether buttons can be pressed. It raises
 * onGamestartAnim for the mediator when a default game load starts, and Cleanup destroys its UI
 * components before the base cleanup runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class CallerSpeedControlView : VBSceneView
    {
        public Button speedMinus;
        public Button speedPlus;
        public Toggle stateToggle;
        public UnityEngine.UI.Graphic pauseState;
        public UnityEngine.UI.Graphic  resumeState;

        /// <summary>
        /// One object per speed step, lit up to and including the current index.
        /// </summary>
        public List<GameObject> speedLevels;
        public Signal onGamestartAnim;

        public override bool InitView()
        {
            base.InitView();

            onGamestartAnim = new Signal();

            UIObjectId = UIConstants.MAIN_GAME_BALL_SPEED_PANEL;

            return true;
        }

        public void UpdateToggleState(bool pause)
        {
            // Exactly one of the two graphics is shown: when paused, resumeState is shown; when
            // running, pauseState is shown.
            pauseState.enabled = !pause;
            resumeState.enabled = pause;
        }

        public void OnPauseBallCaller()
        {
            UpdateToggleState(true);
        }

        public void OnResumeBallCaller()
        {
            UpdateToggleState(false);
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);

            // Sets all three controls to val with no regard to speed bounds.
            speedMinus.interactable = val;
            speedPlus.interactable = val;
            stateToggle.interactable = val;
        }

		public void OnCallerSpeedChanged(int speedIndex)
		{
			for (int i = 0; i < speedLevels.Count; i++)
			{
				// With 5 levels and index 2, levels 0, 1 and 2 are active and levels 3 and 4 are
				// hidden.
				speedLevels[i].SetActive(i <= speedIndex);
			}
		}

        public void TogglePauseButtonInteractable()
        {
            // Flips the state instead of setting it, so calls must come in pairs to get back to
            // the starting state.
            stateToggle.interactable = !stateToggle.interactable;
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);

            // Other load types skip the dispatch, so the mediator does not resume the caller for
            // them.
            if (vo.gameLoadType == GameLoadState.GameDefaultLoad)
            {
                onGamestartAnim.Dispatch();
            }
        }

        public override void Cleanup()
        {
            try
            {
                Destroy(speedMinus);
                Destroy(speedPlus);
                Destroy(pauseState);
                Destroy(resumeState);
                onGamestartAnim = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[CallerSpeedControlView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}

/*
 * Runs the end-of-game sequence: it marks the game as no longer in progress, blocks main-game
 * input, sends a GameEnd analytics event, then plays the game-over animation on the left, center
 * and right panel views in turn. After the animations it dispatches the game-end call with the
 * same data. Retain in Execute and Release at the end of the coroutine keep the command alive for
 * the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class PlayGameOverAnimCommand: VBCommand
    {
        /// <summary>
        /// Key under which the coroutine is registered with CoroutineManager; StartAnim removes the
        /// same key when it finishes, so both uses must match.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.PlayGameOverAnimCommand";

        [Inject]
        public GameOverDataVO vo { get; set; }

        [Inject]
        public ConfigModel config { get; set; }

        [Inject]
        public ProgressionModel progressionModel { get; set; }

        [Inject]
        public ToggleInteraction ToggleInteraction { get; set; }

        [Inject]
        public GameEndCallSignal GameEndCallSignal { get; set; }

        [Inject]
        public ToggleCallerBoard toggleCallerBoard { get; set; }

        [Inject]
        public CallerBoardModel callerBoardModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public VbSendAnalytics VbSendAnalytics { get; set; }

        public override void Execute()
        {
            base.Execute();
            // Disable Main Game interactions to prevent any button presses during GameEnd
            gameModel.isGameInProgress = false;
            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));

            // Base wait before the first panel animates; on phone it becomes 0.85 seconds, in the
            // same branch that shows the caller board if it is hidden.
            float delayInSeconds = 0.1f;
            if (config.isPhone)
            {
                delayInSeconds += 0.75f;
                if (!callerBoardModel.isViewActive)
                {
                    toggleCallerBoard.Dispatch();
                }
            }
            // vo.type 1 reports "timeout", 2 reports "continue", and any other value, including 0,
            // reports "menu".
            VbAnalyticsVO eventVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.GameEnd, (vo.type == 1)?"timeout": (vo.type == 2)? "continue" : "menu");
            VbSendAnalytics.Dispatch(eventVO);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartAnim(delayInSeconds));
            Retain();
        }

        /// <summary>
        /// Panels start half a second apart, with 2.5 seconds after the last; on phone the game-end
        /// signal fires about 4.35 seconds after Execute (0.85 + 0.5 + 0.5 + 2.5), otherwise about
        /// 3.6.
        /// </summary>
        private IEnumerator StartAnim(float delayInSeconds)
        {
            yield return new WaitForSeconds(delayInSeconds);
            List<VBSceneView> views = ReferenceCache.instance.gameObjectRefs.GetLeftPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            yield return new WaitForSeconds(0.5f);
            views = ReferenceCache.instance.gameObjectRefs.GetCenterPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            yield return new WaitForSeconds(0.5f);
            views = ReferenceCache.instance.gameObjectRefs.GetRightPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            yield return new WaitForSeconds(2.5f);
            // Listeners get the game-over data only after every panel animation has started and
            // the final wait has elapsed.
            GameEndCallSignal.Dispatch(vo);
            VBLog.LeaveBreadcrumb("[PlayGameOverAnimCommand]: Started");
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            Release();
        }

        private void PlayAnim(List<VBSceneView> views)
        {
            foreach (VBSceneView view in views)
            {
                view.PlayGameOverAnim(vo);
            }
        }
    }
}

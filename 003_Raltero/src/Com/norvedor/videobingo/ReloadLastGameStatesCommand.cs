/*
 * Restores a saved game's views without the staged intro: it marks the game in progress, resets
 * view positions and blocks main-game input. A coroutine then switches to the main game, waits for
 * the end of the current frame, sets up the cards and applies the start animation to all three
 * panel groups in the same frame. The command is retained in Execute and released inside the
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ReloadLastGameStatesCommand : VBCommand
    {
        [Inject]
        private PlayGameCardSetupSignal playGameCardSetupSignal;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        /// <summary>
        /// Coroutine key; it differs from the class name, and RestoreGameViews removes this exact
        /// string.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.ReloadLastGameStateCommand";

        [Inject]
        public GameStartDataVO vo { get; set; }

        [Inject]
        public ConfigModel config{ get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public ResetViewPositionSignal ResetViewPositionSignal { get; set; }

        [Inject]
        public ToggleInteraction ToggleInteraction { get; set; }
        
        public override void Execute()
        {
            base.Execute();
            gameModel.isGameInProgress = true;
            ResetViewPositionSignal.Dispatch(new ResetViewPositionVO(config.isPhone));
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, RestoreGameViews());
            Retain();
            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));
        }

        private IEnumerator RestoreGameViews()
        {
            commonGameObjectRefs.GetScreenTransition().SetMainGameActive();
            // One frame's wait instead of the timed delays of the new-game path, so the restored
            // panels get no stagger between them.
            yield return new WaitForEndOfFrame();
            playGameCardSetupSignal.Dispatch(vo);
            List<VBSceneView> views = ReferenceCache.instance.gameObjectRefs.GetLeftPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            views = ReferenceCache.instance.gameObjectRefs.GetCenterPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            views = ReferenceCache.instance.gameObjectRefs.GetRightPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            Release();
            VBLog.LeaveBreadcrumb("[ReloadLastGameStateCommand]: Resumed");
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
        }
        private void PlayAnim(List<VBSceneView> views)
        {
            foreach (VBSceneView view in views)
            {
                // Restored views reuse the start animation, fed with the reloaded game data.
                view.PlayGameStartAnim(vo);
            }
        }
    }
}

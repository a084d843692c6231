/*
 * Starts a new round's intro: it marks the game in progress, resets view positions for the current
 * device form and blocks main-game input. A coroutine then switches the screen to the main game,
 * sets up the cards and plays the start animation on the left, center and right panels in turn.
 * Retain in Execute and Release at the end of the coroutine keep the command alive for the whole
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class PlayGameStartAnimCommand : VBCommand 
    {
        [Inject]
        private PlayGameCardSetupSignal playGameCardSetupSignal;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        /// <summary>
        /// Coroutine key; StartAnim removes it under the same name once the right panel has
        /// started.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.PlayGameStartAnimCommand";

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
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartAnim());
            Retain();
            // Main-game input is disabled here, and nothing in this command turns it back on.
            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));
        }

        private IEnumerator StartAnim()
        {
            commonGameObjectRefs.GetScreenTransition().SetMainGameActive();
            // Card setup and the left panel begin one second after the screen switch; the whole
            // sequence spans two seconds (1 + 0.5 + 0.5).
            yield return new WaitForSeconds(1);
            playGameCardSetupSignal.Dispatch(vo);
            List<VBSceneView> views = ReferenceCache.instance.gameObjectRefs.GetLeftPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            yield return new WaitForSeconds(0.5f);
            views = ReferenceCache.instance.gameObjectRefs.GetCenterPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            yield return new WaitForSeconds(0.5f);
            views = ReferenceCache.instance.gameObjectRefs.GetRightPanelObjects(ConfigModel.DeviceType);
            PlayAnim(views);
            VBLog.LeaveBreadcrumb("[PlayGameStartAnimCommand]: Started");
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            Release();
        }

        private void PlayAnim(List<VBSceneView> views)
        {
            foreach (VBSceneView view in views)
            {
                view.PlayGameStartAnim(vo);
            }
        }
    }
}

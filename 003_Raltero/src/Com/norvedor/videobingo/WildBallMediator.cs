/*
 * Runs the wild ball flow between signals, the view and the network service. A start signal waits
 * for bingo and jackpot animations to finish, then plays audio, loads the wild ball animation and
 * opens the panel; a selection signal enables the confirm button. Confirming hides the panel,
 * dispatches wildBallConfirmSignal and sends the chosen number to the server, whose result is
 * passed on as UpdateBallsList. A separate confirmed signal waits for animations again, then
 * dispatches completion, resumes the caller and re-enables the meta game button except in
 * PathFinder games.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenject;
using com.norvedor.videobingo.zenject;
using com.norvedor.videobingo;
using com.norvedor.framework;
using System.Collections;

namespace com.norvedor.videobingo
{
    public class WildBallMediator : VBSceneMediator
    {
        private WildBallView _view;
        [Inject]
        public WildBallView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        public WildBallStartSignal wildBallStartSignal { get; set; }

        [Inject]
        public WildBallSelectionSignal wildBallSelectionSignal { get; set; }

        [Inject]
        public WildBallConfirmSignal wildBallConfirmSignal { get; set; }

        [Inject]
        public WildBallConfirmedSignal wildBallConfirmedSignal { get; set; }

        [Inject]
        public WildBallCompleteSignal wildBallCompleteSignal { get; set; }

        [Inject]
        private IVBNetworkService networkService;

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public UpdateBallsList UpdateBallsList { get; set; }

        [Inject]
        public CallerPauseStateUpdate CallerPauseStateUpdate { get; set; }

        [Inject]
        public ToggleInteraction toggleInteraction { get; set; }

        /// <summary>
        /// Names the CoroutineManager entry used for the start animation coroutine; Cleanup removes
        /// the manager by the same name.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.WildBallMediator";

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();

            view.onConfirmButtonSignal.AddListener(OnConfirmButton);
            wildBallStartSignal.AddListener(OnWildBallAnimation);

            wildBallSelectionSignal.AddListener(view.ActivateConfirmButton);
            wildBallConfirmedSignal.AddListener(OnWildBallConfirmed);

        }

        public override void Cleanup()
        {
            base.Cleanup();

            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);

            view.onConfirmButtonSignal.RemoveListener(OnConfirmButton);
            wildBallStartSignal.RemoveListener(OnWildBallAnimation);

            wildBallSelectionSignal.RemoveListener(view.ActivateConfirmButton);
            wildBallConfirmedSignal.RemoveListener(OnWildBallConfirmed);
        }

        private void OnConfirmButton()
        {
            commonGameObjectRefs.GetAudioController().PlaySound("Click", false);

            // Hide also disables the confirm button, so a second click cannot send another request
            // until a new selection enables it again.
            view.Hide();

            wildBallConfirmSignal.Dispatch();

            // Builds the request from the current bet, the selected number (sent as a string) and
            // the card count, with both wild ball flags set.
            VBSpinParameters vbSpinParameters = new VBSpinParameters(gameModel.betPerCard, 1);
            vbSpinParameters.wildNumber = gameModel.selectedWildBallNumber.ToString();
            vbSpinParameters.cardCount = gameModel.cardsSelected;
            vbSpinParameters.isWildBallSelected = true;
            vbSpinParameters.applyWildBall = true;
            // The server result comes back through OnResultReceived.
            networkService.UseWildBall(vbSpinParameters, OnResultReceived);
        }

        private void OnResultReceived(VBSpinResult spinResult)
        {
            try
            {
                // A null result means the request failed; it is only logged, and no balls update
                // is dispatched.
                if (spinResult != null)
                {
                    // Serializes the whole result into the breadcrumb before passing it on.
                    VBLog.LeaveBreadcrumb("[WildBallMediator]: OnResultReceived: " + Newtonsoft.Json.JsonConvert.SerializeObject(spinResult));
                    UpdateBallsList.Dispatch(spinResult);
                }
                else
                {
                    VBLog.LeaveBreadcrumb("WildBallMediator]: OnResultReceived: Use Wild Ball API - Failed");
                }            
            }
            catch (Exception e)
            {
                // Exceptions from serialization or from UpdateBallsList listeners are logged here
                // instead of being thrown back into the network callback.
                VBLog.LogHandledException(new LogException("[WildBallMediator]: OnResultReceived: error", e));
            }
        }

        private void OnWildBallAnimation()
        {
			// Runs under the named manager so that Cleanup can remove it.
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DelayWildBallAnimation());
        }

        private IEnumerator DelayWildBallAnimation()
        {
            AnimationManager animManager = ReferenceCache.instance.gameObjectRefs.GetAnimationManager();
            // Polls every 2.5 seconds while any bingo or jackpot animation plays, so the wild ball
            // animation may start up to 2.5 s after they end; if none is playing, it starts at
            // once.
            while (animManager.IsPlaying("SingleBingo") || animManager.IsPlaying("DoubleBingo") || animManager.IsPlaying("TripleBingo")
            || animManager.IsPlaying("MegaBingo") || animManager.IsPlaying("BonusBingo") || animManager.IsPlaying("JackpotAnimation"))
            {
                yield return new WaitForSeconds(2.5f);
            }
            commonGameObjectRefs.GetAudioController().PlayVocal("WildBall");
            commonGameObjectRefs.GetAudioController().PlaySound("PuzzlePieceAdded", false);
            animManager.LoadAnimation("WildBallAnimation", this.transform, null);
            view.wildBallPanel.SetActive(true);
        }

        private void OnWildBallConfirmed()
        {
            // Started on this component directly, not through the named manager.
            StartCoroutine(CompleteAfterDelay());
        }

        private IEnumerator CompleteAfterDelay()
        {
            // Timeline: a 1 s pause, then checks every frame while a bingo animation plays (the
            // jackpot animation is not checked here), then another 1 s before completion.
            yield return new WaitForSeconds(1f);
            AnimationManager animManager = ReferenceCache.instance.gameObjectRefs.GetAnimationManager();
            while (animManager.IsPlaying("SingleBingo") || animManager.IsPlaying("DoubleBingo") || animManager.IsPlaying("TripleBingo")
            || animManager.IsPlaying("MegaBingo") || animManager.IsPlaying("BonusBingo"))
            {
                // yield return 0 waits one frame.
                yield return 0;
            }
            yield return new WaitForSeconds(1.0f);
            wildBallCompleteSignal.Dispatch();
            // Resumes the caller with the WILDBALL tag.
            CallerPauseStateUpdate.Dispatch(false, ENUM_CALLER_PAUSE_TYPE.WILDBALL);
            // In PathFinder games the meta game button is left as it is.
            if(gameModel.mainGameType != E_MAIN_GAME_TYPE.PathFinder)
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, true));
            }
        }
    }
}

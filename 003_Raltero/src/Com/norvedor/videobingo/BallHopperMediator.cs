/*
 * Connects the ball hopper view to the game's models and signals. OnInit gives the view its
 * config, audio, caller model and signals. It then wires the view's ball-shown and
 * start-animation-complete events, plus the start, pause and resume caller signals. When the start
 * animation completes, a coroutine plays the board intro: blinking cells and a "LetsPlayBingo"
 * animation on an initial saved-game load, or a restored hopper on a reload. Both paths end in
 * StartBallCaller, which re-enables input, announces the active main game and then starts the
 * view's caller. Cleanup removes the listeners OnInit added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class BallHopperMediator : VBSceneMediator
    {
        private BallHopperView _view;

        /// <summary>
        /// The injector sets the view through this property, which also assigns base.view, so the
        /// base mediator works with the same instance.
        /// </summary>
        [InjectAttribute]
        public BallHopperView view
        {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [InjectAttribute] public OnBingoNumberCallSignal numCallSignal { get; set; }
        [InjectAttribute] public OutOfBallsSignal outOfBallsSignal { get; set; }
        [InjectAttribute] public WildBallStartSignal wildBallStartSignal { get; set; }
        [InjectAttribute] public GameModel gameModel { get; set; }
        [InjectAttribute] public UIConfigModel uiConfigModel { get; set; }
        [InjectAttribute] public ConfigModel configModel { get; set; }
        [InjectAttribute] public CallerModel callerModel { get; set; }
        [InjectAttribute] public PlayerModel playerModel { get; set; }
        [InjectAttribute] public CallerBoardModel callerBoardModel { get; set; }
        [InjectAttribute] public StartBallCallerSignal startBallCallerSignal { get; set; }
        [InjectAttribute] public OnPauseBallCaller OnPauseBallCaller { get; set; }
        [InjectAttribute] public OnResumeBallCaller OnResumeBallCaller { get; set; }
        [InjectAttribute] public OnCallBallSignal OnCallBallSignal { get; set; }
        
        [InjectAttribute] public ToggleInteraction toggleInteraction { get; set; }
        
        [InjectAttribute] public OnRollOutAllBalls onRollOutAllBalls { get; set; }
        
        [InjectAttribute] public OnMainGameActiveSignal onMainGameActiveSignal { get; set; }

        [InjectAttribute] public AnimationManager animationManager { get; set; }
        
        [InjectAttribute] public VBAudioController vbAudioController { get; set; }

        /// <summary>
        /// The view calls this from OnInit's wiring. It disables the eagle powerup panel and the
        /// mobile layout button, whose two UI ids are combined with bitwise OR into one
        /// InteractionVO, and then dispatches onRollOutAllBalls.
        /// </summary>
        private void OnRollOutAllBalls()
        {
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_EAGLE_POWERUP_PANEL | UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN, false));
            onRollOutAllBalls.Dispatch();
        }
        
        public override void OnInit()
        {
            base.OnInit();

            // The config model and isPhone are set before InitView so the view can use them while
            // initializing; the caller model and the three signals are only assigned after
            // InitView returns.
            view.configModel = configModel;
            view.OnRollOutAllBalls = OnRollOutAllBalls;
            view.vbAudioController = vbAudioController;
            view.isPhone = configModel.isPhone;
            view.InitView();
            view.callerModel = callerModel;
            view.numCallSignal = numCallSignal;
            view.outOfBallsSignal = outOfBallsSignal;
            view.wildBallStartSignal = wildBallStartSignal;
            
            //Outgoing Signal
            view.onShowBall.AddListener(OnShowBall);
            
            //Incoming Signal
            view.OnStartAnimCompleteSignal.AddListener(OnStartAnimComplete);
            startBallCallerSignal.AddListener(OnStartBallCaller);
            // Pause and resume go straight to the view's own handlers, with no mediator step
            // between.
            OnPauseBallCaller.AddListener(view.OnPauseCaller);
            OnResumeBallCaller.AddListener(view.OnResumeCaller);
        }

        public override void Cleanup()
        {
            // An exception while removing listeners is logged rather than thrown; once one is
            // thrown, the removals after it and base.Cleanup do not run.
            try
            {
                //Outgoing Signal
                view.onShowBall.RemoveListener(OnShowBall);

                //Incoming Signal
                view.OnStartAnimCompleteSignal.RemoveListener(OnStartAnimComplete);
                startBallCallerSignal.RemoveListener(OnStartBallCaller);
                OnPauseBallCaller.RemoveListener(view.OnPauseCaller);
                OnResumeBallCaller.RemoveListener(view.OnResumeCaller);

                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[BallHopperMediator]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// Forwards the index of the ball the view has just shown to the rest of the game through
        /// OnCallBallSignal.
        /// </summary>
        private void OnShowBall(int calledBallIndex)
        {
            OnCallBallSignal.Dispatch(calledBallIndex);
        }

        private void OnStartAnimComplete(GameStartDataVO gameStartData)
        {
            StartCoroutine(PlayNumberBoardAnim(gameStartData));
        }

        /// <summary>
        /// Fills listA with every board cell index, then moves 15 random picks into listB. Each
        /// pick is removed from listA, so the 15 indices are distinct; for example, a 75-cell board
        /// leaves 60 in listA and 15 in listB.
        /// </summary>
        private IEnumerator PlayNumberBoardAnim(GameStartDataVO gameStartData)
        {
            var listA = new List<int>();
            var listB = new List<int>();
            
            
            //get list A
            for (int i = 0; i < view.boardView.GetCellsCount; i++)
            {
                listA.Add(i);
            }

            //Pick 15 numbers from listA & move to listB
            for (int i = 0; i < 15; i++)
            {
                var index = UnityEngine.Random.Range(0, listA.Count - 1);
                listB.Add(listA[index]);
                listA.RemoveAt(index);
            }

            //Clear listA
            listA.Clear();

            // Only the two saved-game load states are handled; any other gameLoadType ends the
            // coroutine without starting the caller from here.
            switch (gameStartData.gameLoadType)
            {
                case GameLoadState.GameSavedInitLoad: 
                
                    //Blink starting 15 cells
                    for (int i = 0; i < listB.Count; i++)
                    {
                        // Each chosen cell gets its own blink coroutine, passed its position i in
                        // the pick order.
                        StartCoroutine(view.boardView[listB[i]].Blink(i));
                    }

                    vbAudioController.PlaySound("BallHopperCount", false);
                    
                    StartCoroutine(view.RollingNumbers());

                    // The vocal and the "LetsPlayBingo" animation start 3 seconds after the
                    // blinks, count sound and rolling numbers; OnPlayBingoAnimDone then starts the
                    // caller.
                    yield return new WaitForSeconds(3f);
                    
                    vbAudioController.PlayVocal("LetsPlayBingo");
                    animationManager.LoadAnimation("LetsPlayBingo", view.historyPanel.transform, OnPlayBingoAnimDone, 1f, 1f);

                    break;
                
                case GameLoadState.GameSavedReload:
                    
                    // On reload the remaining-ball label and the hopper are restored directly.
                    // After one frame the caller starts with timeScale 0.
                    view.UpdateBallsRemainingLabel(callerModel.remainingBallCount);
                    view.RestoreBallHopperView();
                    yield return new WaitForEndOfFrame();
                    StartCoroutine(StartBallCaller(0f));
                    
                    break;
            }
        }

        /// <summary>
        /// Passed to LoadAnimation as the completion callback of the "LetsPlayBingo" animation.
        /// </summary>
        public void OnPlayBingoAnimDone()
        {
            OnStartBallCaller();
        }

        private void OnStartBallCaller()
        {
            StartCoroutine(StartBallCaller());
        }

        /// <summary>
        /// The start signal and the intro both use the default timeScale of 1, while the reload
        /// path passes 0.
        /// </summary>
        private IEnumerator StartBallCaller(float timeScale = 1f)
        {
            view.UpdateBallsRemainingLabel(callerModel.remainingBallCount);
            
            yield return new WaitForSeconds(0.5f);

            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
            
            // A first-time user on a normal start keeps the mobile layout button disabled. On
            // reload, or for returning users, the button is enabled only while the caller board
            // view is not active.
            if (timeScale == 1f && playerModel.IsFirstTimeUser)
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN, false));
            }
            else
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_MOBILE_LAYOUT_CHANGE_BTN,
                    !callerBoardModel.isViewActive));
            }
            
            onMainGameActiveSignal.Dispatch();
            
            yield return new WaitForSeconds(1f);
            
            // The view's caller starts about 1.5 seconds after this coroutine begins, once
            // main-game input is on and the main game is marked active.
            view.StartBallCaller(timeScale);
        }
    }
}

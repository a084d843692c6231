/*
 * Switches the full-screen panels, wager screen and main game, by activating the target, centering
 * it and parking the panel it replaces to the right. Signals come in two sets: Show* methods leave
 * a log breadcrumb and dispatch request signals for listeners to act on, while Set*Active methods
 * do the panel work and then dispatch OnShow* completion signals. Panels are looked up through
 * ReferenceCache for the current ConfigModel.DeviceType.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {
    public class ScreenTransition : VBSceneView {
        /// <summary>
        /// Request signals, dispatched by the Show* methods below.
        /// </summary>
        public Signal ShowWagerScreenSignal = new Signal();     
        public Signal ShowMainGameSignal = new Signal();        
        public Signal ShowMetaGameSignal = new Signal();        
        public Signal ShowPuzzleProgressionSignal = new Signal();

        /// <summary>
        /// Completion signals, dispatched after a Set*Active method has switched panels.
        /// </summary>
        public Signal OnShowWagerScreenSignal = new Signal();   
        public Signal OnShowMainGameSignal = new Signal();      
        public Signal OnShowMetaGameSignal = new Signal();      

        public Signal backToBingoSignal = new Signal();
        public Signal<GameOverDataVO> autoOpenMetagame = new Signal<GameOverDataVO>();
        public RectTransform activePanel;
        public float space = 20f;

        /// <summary>
        /// InitView snaps each active panel in this list to x 0 and keeps its y and z.
        /// </summary>
        [Header("Panels that needs to appear all the time")]
        public List<RectTransform> layers;

        /// <summary>
        /// Not assigned in this class; IsAutoOpenMetaGameActive reports whether it is set.
        /// </summary>
        public GameOverDataVO gameOverDataVO;

        /// <summary>
        /// Base cleanup runs first, then the seven Show and OnShow signals are nulled, so any Show*
        /// or Set*Active call after Cleanup that dispatches one of them throws
        /// NullReferenceException.
        /// </summary>
        public override void Cleanup() {
            try {
                base.Cleanup();
                ShowWagerScreenSignal = null;
                ShowMainGameSignal = null;
                ShowMetaGameSignal = null;
                ShowPuzzleProgressionSignal = null;
                OnShowWagerScreenSignal = null;
                OnShowMainGameSignal = null;
                OnShowMetaGameSignal = null;
            } catch (System.Exception e) {
                VBLog.LogHandledException(new LogException("[ScreenTransition]: Cleanup: Error", e));
            }
        }

        public override bool InitView() {
            base.InitView();
            foreach (var panel in layers) {
                if (panel != null && panel.gameObject.activeSelf) {
                    panel.localPosition = new Vector3(0, panel.localPosition.y, panel.localPosition.z);
                }
            }

            return true;
        }

        public void SetActivePanel(RectTransform panel) {
            this.activePanel = panel;
            // Sets x, y and z to zero, not just x.
            this.activePanel.localPosition = Vector3.zero;
        }

        public void ShowWagerScreen() {
            VBLog.LeaveBreadcrumb("ShowWagerScreen");
            ShowWagerScreenSignal.Dispatch();
        }

        public void ShowMainGame() {
            VBLog.LeaveBreadcrumb("ShowMainGame");
            ShowMainGameSignal.Dispatch();
        }
        
        public void DoAutoOpenMetagame(GameOverDataVO gameOverDataVO) {
            VBLog.LeaveBreadcrumb("DoAutoOpenMetagame");
            autoOpenMetagame.Dispatch(gameOverDataVO);
        }
        public bool IsAutoOpenMetaGameActive() {          
            return gameOverDataVO != null;
        }
        public void ShowMetaGame() {
            VBLog.LeaveBreadcrumb("ShowMetaGame");
            ShowMetaGameSignal.Dispatch();
        }

        public void ShowPuzzleProgression() {
            VBLog.LeaveBreadcrumb("ShowPuzzleProgression");
            ShowPuzzleProgressionSignal.Dispatch();
        }

        public void BackToBingo() {
            VBLog.LeaveBreadcrumb("BackToBingo");
            backToBingoSignal.Dispatch();
        }

        //for sure disable other panel
        private void DisableWagerScreen() {
            var panelGo = ReferenceCache.instance.gameObjectRefs.GetWagerScreen(ConfigModel.DeviceType);
            panelGo.SetActive(false);
            MoveAwayDisabledPanelGo(panelGo);
        }

        /// <summary>
        /// Does nothing when there is no ReferenceCache instance; DisableWagerScreen has no such
        /// check.
        /// </summary>
        private void DisableMainGame() {
            if (ReferenceCache.instance) {
                var panelGo = ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType);
                panelGo.SetActive(false);
                MoveAwayDisabledPanelGo(panelGo);
            }
        }

        private void DisableMetaGame() {
        }

        //disable panel go and move to the right
        private void MoveAwayDisabledPanelGo(GameObject panelGo) {
            var rectTransform = panelGo.GetComponent<RectTransform>();
            var awayFromPanelX = rectTransform.rect.width + space;
            rectTransform.localPosition = new Vector3(awayFromPanelX, rectTransform.localPosition.y, rectTransform.localPosition.z);
        }


        /// <summary>
        /// The wager screen is parked first, then the main game is activated and centered, and only
        /// then is OnShowMainGameSignal dispatched.
        /// </summary>
        public void SetMainGameActive() {
            DisableWagerScreen();
            var goMainGame = ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType);
            var panelToMove = goMainGame.GetComponent<RectTransform>();
            goMainGame.SetActive(true);
            SetActivePanel(panelToMove);
            OnShowMainGameSignal.Dispatch();
        }

        public void SetMetaGameActive() {
            OnShowMetaGameSignal.Dispatch();
        }

        /// <summary>
        /// Both panels are parked and no panel is activated or centered here, and no completion
        /// signal is sent.
        /// </summary>
        public void SetPuzzleProgressionActive() {
            DisableWagerScreen();
            DisableMainGame();
        }

        public void SetWagerScreenActive() {
            DisableMainGame();
            if (ReferenceCache.instance) {
                var wagerScreen = ReferenceCache.instance.gameObjectRefs.GetWagerScreen(ConfigModel.DeviceType);
                var panelToMove = wagerScreen.GetComponent<RectTransform>();
                wagerScreen.SetActive(true);
                SetActivePanel(panelToMove);
            }

            // Dispatched even when no ReferenceCache instance exists and the wager screen was not
            // activated.
            OnShowWagerScreenSignal.Dispatch();
        }
    }
}

/*
 * Drives the help button that opens and closes the help dialog. When the new toolbar flag is off,
 * the view's GameObject is deactivated and nothing is wired. When it is on, the mediator listens
 * for clicks and for ball-call signals: the button is enabled when ball calling starts, disabled
 * once all balls roll out, and re-enabled one second after balls run out. A click closes the help
 * dialog if it is the current one; otherwise it sends a click analytic tagged with the screen and
 * opens a new help dialog. Cleanup removes listeners under the same flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace com.norvedor.videobingo
{
    public class HelpButtonMediator : VBSceneMediator
    {
        private HelpButtonView _view;
        [Inject]
        public HelpButtonView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        private DialogManager dialogManager;

        [Inject] public SignalCreateDialogHelpScreen signalCreateDialogHelpScreen { get; set; }
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public ProgressionModel progressionModel { get; set; }
        [Inject] public StartBallCallerSignal StartBallCallerSignal { get; set; }
        [Inject] public OnRollOutAllBalls onRollOutAllBalls { get; set; }
        [Inject] public OutOfBallsSignal outOfBallsSignal { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public IContainerManager containerManager { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            // The flag decides both visibility and whether any listener is added, and Cleanup
            // checks it again, so listener removal only matches if the flag is unchanged between
            // OnInit and Cleanup.
            view.gameObject.SetActive(configModel.IsNewToolbarActive);
            if (configModel.IsNewToolbarActive)
            {
                view.InitView();
                view.helpButton.onClick.AddListener(OnHelpButtonClicked);
                StartBallCallerSignal.AddListener(OnStartBallCall);
                onRollOutAllBalls.AddListener(OnAllBallsRollOut);
                outOfBallsSignal.AddListener(OnOutOfBalls);
            }
        }

        private void OnHelpButtonClicked()
        {
            // Compares the dialog's vo.type string, so the button acts as a toggle: a second click
            // while the help screen is current removes it instead of opening another.
            if (dialogManager.CurrentDialog != null && dialogManager.CurrentDialog.vo.type == "HelpScreenVO")
            {
                VBLog.LeaveBreadcrumb("[HelpButtonMediator]: Helpscreen close");
                dialogManager.RemoveCurrent();
            }
            else
            {
                string areaHomeFrom = "";
                // The area tag sent to analytics tells whether the click came from the wager panel
                // or the main game.
                if (view.isWagerPanel)
                {
                    areaHomeFrom = "game_lobby";
                }
                else
                {
                    areaHomeFrom = "ingame";
                }

                containerManager.SendAnalyticSignal(
                    new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(),
                        containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType,
                        gameModel.VBSessionID, "help", areaHomeFrom));
                VBLog.LeaveBreadcrumb("[HelpButtonMediator]: Helpscreen open");
                // A fresh VO is built for each open, and the help screen object comes from
                // CommonGameObjectRefs.
                DialogHelpScreenVO vo = new DialogHelpScreenVO();
                signalCreateDialogHelpScreen.Dispatch(vo, commonGameObjectRefs.GetHelpScreen());
            }
        }

        private void OnStartBallCall()
        {
            view.OnToggle(true);
        }

        private void OnAllBallsRollOut()
        {
            view.OnToggle(false);
        }

        private void OnOutOfBalls()
        {
            // Waits one second through LeanTween before making the button clickable again.
            LeanTween.delayedCall(1f, () =>
            {
                view.OnToggle(true);
            });
        }

        public override void Cleanup()
        {
            try
            {
                if (configModel.IsNewToolbarActive)
                {
                    view.helpButton.onClick.RemoveListener(OnHelpButtonClicked);
                    StartBallCallerSignal.RemoveListener(OnStartBallCall);
                    onRollOutAllBalls.RemoveListener(OnAllBallsRollOut);
                    outOfBallsSignal.RemoveListener(OnOutOfBalls);
                }
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[HelpButtonMediator]: Cleanup: Error", e));
            }
        }
    }
}

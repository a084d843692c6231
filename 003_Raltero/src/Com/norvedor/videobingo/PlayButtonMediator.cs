/*
 * Connects the play, continue and change-bet buttons of PlayButtonView to their handlers on init
 * and removes them on Cleanup. Playing and continuing both dispatch OnClickPlayBingo. Continuing
 * and changing the bet first hide the bet-increase panel.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class PlayButtonMediator : VBSceneMediator
    {
        PlayButtonView _view;
        [Inject]
        public PlayButtonView view
        {
            get
            {
                return _view;
            }

            set
            {
                _view = value;
                // Passing the injected view to the base class lets the shared mediator code work
                // on the same object.
                base.view = _view;
            }
        }

        [Inject]
        public OnClickPlayBingo onClickPlayBingo { get; set; }

		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public RalteroAppStateModalSignal stateModalSignal { get; set; }

        [Inject]
        public RalteroAppStateActiveSignal stateActiveSignal { get; set; }


        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.playButton.onClick.AddListener( OnPlayBingo );
            // The continue and change-bet buttons are optional, and Unity's object check skips
            // them when they are unassigned. Cleanup repeats the same checks so that it matches
            // the listeners added here.
            if(view.continueButton)
                view.continueButton.onClick.AddListener( OnContinue );
            if(view.changeBetButton)
                view.changeBetButton.onClick.AddListener( OnChangeBet );
        }

        void OnPlayBingo()
        {
            onClickPlayBingo.Dispatch();
        }

        public void OnContinue()
        {
            view.betIncreasePanel.SetActive(false);
            onClickPlayBingo.Dispatch();
        }

        public void OnChangeBet()
        {
            // Only hides the panel and dispatches nothing, so no game starts from this button.
            view.betIncreasePanel.SetActive(false);
        }

        public override void Cleanup()
        {
            try
            {
                view.playButton.onClick.RemoveListener(OnPlayBingo);
                if (view.continueButton)
                    view.continueButton.onClick.RemoveListener(OnContinue);
                if(view.changeBetButton)
                    view.changeBetButton.onClick.RemoveListener( OnChangeBet );
                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlayButtonMediator]: Cleanup: Error", e));
            }
        }
    }
}

/*
 * Handles each showing of the wager screen. For first-time users it switches off the buttons and
 * toggles of every scene view except the play button, and it turns them back on for later shows.
 * It may also auto-open the meta game through the screen transition. It reads the scene view list
 * of an OrderedExecution on its own GameObject, which is fetched after view.InitView has run that
 * component's Init.
 */
using com.norvedor.videobingo.meta;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
	public class WagerScreenMediator : VBSceneMediator
    {
        WagerScreenView _view;
        [Inject] CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        public WagerScreenView view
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
        public GameModel gameModel {get;set;}

        [Inject] 
        public PlayerModel playerModel {get;set;}

        [Inject] 
        public OnShowWagerScreen onShowWagerScreen{get;set;}

        [Inject] 
        public ConfigModel configModel{get;set;}

        [Inject]
        public INodeProgressionModel nodeProgressionModel { get; set; }

        [Inject]
        public IMetaGameModel metaGameModel { get; set; }

        [Inject]
        public ProgressionModel progressionModel { get; set; }

        OrderedExecution orderedExecution;

        /// <summary>
        /// Set on any call to DisableWagerScreenButtons, including the re-enabling one, and never
        /// cleared. Once set, every later non-first-time show enables the buttons again.
        /// </summary>
        bool isDiabledOnFTUE = false;

		public override void OnInit()
		{
			base.OnInit();
            view.InitView();
            orderedExecution = gameObject.GetComponent<OrderedExecution>();
            onShowWagerScreen.AddListener(OnShowWagerScreen);
        }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                onShowWagerScreen.RemoveListener(OnShowWagerScreen);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[WagerScreenMediator]: Cleanup: Error", e));
            }
        }

        void OnShowWagerScreen()
        {
            if (playerModel.IsFirstTimeUser)
            {
                DisableWagerScreenButtons(true);
            } else {
                if (isDiabledOnFTUE) {
                    DisableWagerScreenButtons(false);
                }

                // Auto-open is tried only for users who have seen the meta game before and only
                // while it is active.
                if (!playerModel.IsUserNewToMetagame && progressionModel.isMetaGameActive)
                {
                    AutoOpenMetaGame();
                }
            }
        }

        private void AutoOpenMetaGame ()
        {
            bool autoStartMetaGame = nodeProgressionModel.CanAutoOpenMetagame();
            // A completed meta game overrides the node model's answer.
            if (metaGameModel != null && metaGameModel.isMetaGameComplete)
            {
                autoStartMetaGame = false;
            }
            if (autoStartMetaGame)
            {
                commonGameObjectRefs.GetScreenTransition().DoAutoOpenMetagame(new GameOverDataVO(configModel.isPhone, false, 1.0f, (int)HomeAlertType.TLCAutoOpenMetaGame));
            }
        }

        void DisableWagerScreenButtons (bool disable)
        {
            isDiabledOnFTUE = true;
            for (int i = 0; i < orderedExecution._sceneViews.Count;i ++){
                // The exact type compare excludes only PlayButtonView itself, which keeps the play
                // button usable. GetComponentsInChildren without includeInactive skips controls
                // under inactive objects, so those keep their state. Setting enabled stops each
                // control from taking input.
                if (orderedExecution._sceneViews[i].GetType() != typeof(PlayButtonView)){
					var buttons = orderedExecution._sceneViews[i].GetComponentsInChildren<Button>();
					for(int j = 0; j < buttons.Length; j ++){
						buttons[j].enabled = !disable;
					}
					var toggles = orderedExecution._sceneViews[i].GetComponentsInChildren<Toggle>();
					for(int j = 0; j < toggles.Length; j ++){
						toggles[j].enabled = !disable;
					}
				}
            }
        }
	}
}

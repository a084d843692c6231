/*
 * Runs a paged help dialog. On load it chooses which screen objects the view will page through,
 * based on game state and device type. It then moves a current-page index in response to the
 * view's next and prev signals. It keeps each button enabled only where a move in that direction
 * is possible. OnInit subscribes to the signals and calls view.InitView, which creates the list.
 * OnLoad refills that list before the base load runs and then resets paging to the first screen.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class HelpScreenDialogMediator : DialogSceneViewMediator
    {
        [Inject]
        public HelpScreenDialogView view
        {
            get { return _view; }
            // The setter stores the same instance in both the typed field and the base class's
            // view, so both layers act on one view object.
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        [Inject] public ProgressionModel progressionModel { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public ConfigModel configModel { get; set; }
        private HelpScreenDialogView _view = null;
        
        [Inject] private DiContainer container;
        private int _currentScreen;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.nextClickSignal.AddListener(OnNextClick);
            view.prevClickSignal.AddListener(OnPrevClick);
            view.closeClickSignal.AddListener(OnCloseClick);
            // At this point availableScreens has not been set by OnLoad yet. If it is still 0,
            // both checks fail and both buttons start disabled.
            UpdateButtonInteractivity();
        }

        protected override void OnLoad()
        {
            SetScreens();
            base.OnLoad();
            // Each load restarts at the first screen, whatever page the last showing ended on.
            _currentScreen = 0;
            view.availableScreens = view.screensToShow.Count;
            UpdateButtonInteractivity();
        }

        public override void Cleanup()
        {
            // Errors while unsubscribing are logged, and base.Cleanup still runs because it sits
            // in the finally block.
            try
            {
                view.nextClickSignal.RemoveListener(OnNextClick);
                view.prevClickSignal.RemoveListener(OnPrevClick);
                view.closeClickSignal.RemoveListener(OnCloseClick);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HelpScreenDialogMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        void OnCloseClick()
        {
            // The DialogManager is resolved from the container at click time rather than injected
            // as a field.
            var diagManager = container.Resolve<DialogManager>();
            diagManager.RemoveCurrent();
        }

        void OnNextClick()
        {
            // The index stops at the last screen. With 3 screens, a click at index 2 leaves it at
            // 2, and only the buttons are refreshed.
            if (_currentScreen < view.availableScreens - 1)
            {
                _currentScreen++;
                view.GoTo(_currentScreen);

            }
            UpdateButtonInteractivity();
        }

        void UpdateButtonInteractivity()
        {
            view.PrevButton.interactable = _currentScreen > 0;
            // With 3 screens at index 1, both buttons are enabled. At index 2, only Prev is
            // enabled.
            view.NextButton.interactable = _currentScreen < view.availableScreens - 1;
        }

        void OnPrevClick()
        {
            if (_currentScreen > 0)
            {
                _currentScreen--;
                view.GoTo(_currentScreen);
            }
            UpdateButtonInteractivity();
        }

        void SetScreens()
        {
            view.screensToShow.Clear();
            // Both metagame states show only the metagame screens. Every other state shows the
            // main-game screens, and phones get the phone-only screens appended after them.
            if(gameModel.gameState == ENUM_GAME_STATE.AUTO_OPEN_META_GAME || gameModel.gameState == ENUM_GAME_STATE.META_GAME)
            {
                view.screensToShow.AddRange(view.screensMetagame);
            }
            else
            {
                view.screensToShow.AddRange(view.screensMaingame);
                if(configModel.isPhone)
                {
                    view.screensToShow.AddRange(view.screensMainPhoneOnly);
                }
            }
        }
    }
}

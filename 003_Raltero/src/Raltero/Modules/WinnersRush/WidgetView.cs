/*
 * Drives the event's side widget: a three-row leaderboard around the local user, trophy, reward
 * pool, countdown, notification icons and the animator that opens and closes it. Init receives the
 * services. Start resets the arrows and icons, hooks notification and animator events, and
 * registers this view with both presenters, which push data through the IWinnersRushView methods.
 * HUD show and hide requests reach the animator unless Hidden is set while the popup is open.
 * Turning the device to landscape detaches handlers and destroys the widget's parent on the next
 * notifying animator state.
 */
using System;
using System.Collections.Generic;
using Frame.Animation;
using Frame.Authentication;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.DeviceOrientation;
using Raltero.Modules.Hud;
using Raltero.Modules.Navigation;
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;
using Frame.Logger;
using Frame.Utils;
using Frame.Lobbies.HighestScore;
using Raltero.WelveTro;

namespace Raltero.Modules.WinnersRush
{
    public class WidgetView : MonoBehaviour, IWinnersRushView
    {
        #region Serializable fields
        [SerializeField] private GameObject _tabArrow;
        [SerializeField] private GameObject _moreArrow;
        [SerializeField] private GameObject _tabNotificationIcon;
        [SerializeField] private GameObject _moreNotificationIcon;

        [Space]
        [SerializeField] private Animator _animator;
        [SerializeField] private string _showTabTrigger;
        [SerializeField] private string _hideAllTrigger;

        [SerializeField] private string _toggleTrigger;
        [SerializeField] private string _stateToJiggle;
        [SerializeField] private string _jiggleTrigger;

        [SerializeField] private string _idleState;

        [Space]
        [SerializeField]
        private GameObject _loading;
        [SerializeField]
        private GameObject _startingSoon;
        [SerializeField]
        private WidgetItemView[] _items;
        [SerializeField]
        private TMP_Text _rewardPoolText;

        [SerializeField]
        private NotificationView _notificationView;
        [SerializeField]
        private TimerView _timer;
        
        [Space]
        [SerializeField] private TrophyView _trophy;

        [Space]
        [SerializeField] private string _popupName;
        [SerializeField] private int _timeToCloseInMs;
        [SerializeField] private string _idleStateName;
        #endregion

        #region Non Serializable fields
        private Presenter<IWinnersRushView> _presenter;
        private Presenter<WidgetView> _widgetPresenter;
        private IHudController _hudController;
        private IOrientationService _orientationService;
        private IUserModel _userModel;
        private IPopupService _popupService;
        private SignalBus _bus;
        private bool _autoDestroy;
        /// <summary>
        /// Indices into the users list for the rows, set by FillItems, with -1 marking a row with
        /// no user. The array is sized to _items, and FillItems writes entries 0 to 2, so at least
        /// three items are expected.
        /// </summary>
        private int[] _indexArray;
        /// <summary>
        /// Last position seen for the local user. It starts at 0 and is used to jiggle the trophy
        /// when the position number drops.
        /// </summary>
        private int _myRank;
        /// <summary>
        /// Auto-hide timer subscription. It is disposed before each restart, on popup open, in
        /// HideAll and in OnDestroy, so at most one timer runs.
        /// </summary>
        private IDisposable _interval;
        private INavigationService _navigationService;
        #endregion

        #region Inspector fields
        private ViewState _state;
        /// <summary>
        /// Setting State applies the matching panel visibility at once through OnStateUpdated.
        /// </summary>
        public ViewState State
        {
            get => _state;
            set
            {
                _state = value;
                OnStateUpdated(_state);
            }
        }

        /// <summary>
        /// True while the event popup is open. ShowTab, HideAll and ShowNotificationIfWidgetVisible
        /// do nothing then, and WidgetPresenter clears the flag when the popup closes.
        /// </summary>
        public bool Hidden;

        public string FtueStartNotificationKey;
        public string FtueEndOfEventNotificationKey;
        public string FtuePromotionNotificationKey;
        public string FtueDemotionNotificationKey;
        #endregion
        
        #region Zenject
        [Inject]
        private void Init(
                    Presenter<IWinnersRushView> presenter,
                    Presenter<WidgetView> widgetPresenter,
                    IHudController hudController,
                    IOrientationService orientationService,
                    IUserModel userModel,
                    IPopupService popupService, 
                    SignalBus bus,
                    INavigationService navigationService)
        {
            _presenter = presenter;
            _widgetPresenter = widgetPresenter;
            _hudController = hudController;
            _orientationService = orientationService;
            _userModel = userModel;
            _popupService = popupService;
            _bus = bus;
            _navigationService = navigationService;

            _indexArray = new int[_items.Length];

            // Hooked in Init, before Start, so a landscape switch is caught early. The handler
            // removes itself.
            _orientationService.ScreenOrientationChanged += OnScreenOrientationChanged;
        }
        #endregion

        #region Unity Implementation
        private void Start()
        {
            SetActiveTabArrow(false);
            SetActiveMoreArrow(false);

            _tabNotificationIcon.SetActive(false);
            _moreNotificationIcon.SetActive(false);
            
            _notificationView.NotificationShown += ShowNotificationIfWidgetVisible;
            _notificationView.NotificationAdded += ShowNotificationIfWidgetVisible;

            // Expects a NotifyOnEnterState behaviour on the animator. Its state-entered event is
            // what destroys the widget after a landscape switch.
            _animator.GetBehaviour<NotifyOnEnterState>().StateEntered += AutoDestroyIfNeeded;

            _trophy.Hide();

            // Registration comes after the arrows, icons and trophy are reset, so an arrow the
            // presenters turn on at registration is not cleared by the reset.
            _presenter.RegisterView(this);
            _widgetPresenter.RegisterView(this);

            _hudController.ShowRequested += ShowTab;
            _hudController.HideRequested += HideAll;

            if (_hudController.IsVisible)
            {
                ShowTab();
            }
        }
        #endregion

        #region Unity Methods
        public void ToggleClick()
        {
            TriggerToggleAnim();
            SetActiveTabArrow(false);
            SetActiveMoreArrow(false);
            StartTimerToHide();
        }

        public void StartTimerToHide()
        {
            var location = _navigationService.CurrentLocation;

            // Only the machine and game locations close the widget automatically. Elsewhere any
            // running timer is left as it is.
            if (location == GrandState.MILLIONAIRE_MACHINE || location == GrandState.GAME)
            {
                _interval?.Dispose();
                // The interval ticks every _timeToCloseInMs, for example every 5 s for 5000, until
                // ToggleAutomatic finds the idle state.
                _interval = Observable
                            .Interval(TimeSpan.FromMilliseconds(_timeToCloseInMs))
                            .Subscribe(ToggleAutomatic);
            }
        }

        private void ToggleAutomatic(long timespan)
        {
            // Ticks outside the idle state do nothing and the next tick checks again. The first
            // idle tick stops the timer and toggles once.
            if (_animator.GetCurrentAnimatorStateInfo(0).IsName(_idleStateName))
            {
                _interval?.Dispose();
                TriggerToggleAnim();
            }
        }

        public void TriggerToggleAnim() => _animator.SetTrigger(_toggleTrigger);

        private void TrophyJiggle()
        {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsName(_stateToJiggle))
            {
                _animator.SetTrigger(_jiggleTrigger);
            }
        }

        public void SetActiveTabArrow(bool active) => _tabArrow.SetActive(active);
        public void SetActiveMoreArrow(bool active)
        {
            // Showing the more arrow first fires the toggle trigger when the animator is outside
            // _idleState, which is a separate field from _idleStateName. Hiding the arrow never
            // touches the animator.
            if (active)
            {
                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName(_idleState))
                {
                    _animator.SetTrigger(_toggleTrigger);
                }
            }

            _moreArrow.SetActive(active);
        }
        #endregion

        #region IWinnersRushView implementation
        public void UpdateUsersInfo(List<RankedUserDataModel> users)
        {
            // A null or empty list leaves the current rows unchanged.
            if (users != null && users.Count > 0)
            {
                FillItems(users);
            }
        }

        public void UpdateRewardsInfo(List<RewardInfoDataModel> rewards)
        {
            // no rewards list in widget
        }

        public void UpdateResultsInfo(List<IResultDataModel> results, bool showIcon)
        {
            // The collect notification is added only while the tab icon is off, so repeated calls
            // add it once until HideNotificationIcons. A false showIcon leaves the icons as they
            // are.
            if (showIcon)
            {
                if (!_tabNotificationIcon.activeSelf)
                {
                    _notificationView.AddCollectNotification();
                }

                _tabNotificationIcon.SetActive(true);
                _moreNotificationIcon.SetActive(true);
            }
        }

        public void SetTier(TrophyTier tier, bool plus)
        {
            _trophy.Set(tier, plus);
        }

        public void SetRewardPool(long newValue)
        {
            // Zero or negative pools clear the text.
            _rewardPoolText.text = newValue <= 0 ? "" : FormattingTools.FormatCoins(newValue, CoinFormat.Millions);
        }

        /// <summary>
        /// Picks three consecutive users around the local user. With five users, the local user at
        /// index 0 gives 0,1,2, at index 2 gives 1,2,3, and at index 4 gives 2,3,4. Two users with
        /// the local user last give 0,1,-1. One user gives 0,1,2, and SetItems hides rows 1 and 2.
        /// If the local user is absent, nothing changes.
        /// </summary>
        private void FillItems(List<RankedUserDataModel> users)
        {
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].UserId == _userModel.User.Id)
                {
                    
                    // A smaller position number than last time means the user moved up. Because
                    // _myRank starts at 0, the first fill does not jiggle for positions of 0 or
                    // more.
                    if(_myRank > users[i].Position)
                    {
                        TrophyJiggle();
                    }
                    _myRank = users[i].Position;
                    
                    if (i == 0)
                    {
                        _indexArray[0] = i;
                        _indexArray[1] = i + 1;
                        _indexArray[2] = i + 2;
                    }
                    else if (i > 0 && i < users.Count - 1)
                    {
                        _indexArray[0] = i - 1;
                        _indexArray[1] = i;
                        _indexArray[2] = i + 1;
                    }
                    else
                    {
                        if (users.Count == 2)
                        {
                            _indexArray[0] = i - 1;
                            _indexArray[1] = i;
                            _indexArray[2] = -1;
                        }
                        else
                        {
                            _indexArray[0] = i - 2;
                            _indexArray[1] = i - 1;
                            _indexArray[2] = i;
                        }
                    }

                    SetItems(_indexArray, users);

                    break;
                }
            }
        }

        public void HideNotificationIcons()
        {
            _moreNotificationIcon.SetActive(false);
            _tabNotificationIcon.SetActive(false);
        }

        public void SetCountdown(long msLeft) => _timer.UpdateValues(0, msLeft);
        #endregion

        #region Methods
        public void OnMoreClick()
        {
            RalteroLog.BeginUserFlow(WinnersRushCrashAnalytics.WINNERS_RUSH);

            _bus.Fire(new WinnersRushTriggeredSignal
            {
                From = "more",
                Trigger = "side_bar_tap"
            });

            SetActiveMoreArrow(false);

            // Hidden is set after the HUD is hidden, so a HideRequested raised during that call
            // still reaches HideAll. After that, HUD requests leave the animator alone, and the
            // stopped timer cannot toggle the widget behind the popup.
            _hudController.Hide();
            Hidden = true;
            
            _popupService.ShowModalScreen(_popupName, false, null, null, false, true);
            _interval?.Dispose();
        }

        private void SetItems(int[] index, List<RankedUserDataModel> users)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                // Indices such as -1, or past the end of the list, hide the row instead of filling
                // it. The local user's row gets the golden card flag.
                var active = index[i] >= 0 && index[i] < users.Count;

                if (active)
                {
                    _items[i].Set(users[index[i]].UserId, users[index[i]].Position, users[index[i]].Score, users[index[i]].UserId == _userModel.User.Id, users[index[i]].ProfileImage);
                }

                _items[i].gameObject.SetActive(active);
            }
        }

        private void SetActiveItems(bool active)
        {
            foreach (var item in _items)
            {
                item.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Ranking only hides the loading and starting-soon panels. The rows return through
        /// SetItems on the next leaderboard update, and the pool text through SetRewardPool.
        /// </summary>
        private void OnStateUpdated(ViewState newState)
        {
            switch (newState)
            {
                case ViewState.Loading:
                    _loading.SetActive(true);
                    SetActiveItems(false);
                    _startingSoon.SetActive(false);
                    _rewardPoolText.text = string.Empty;
                    break;
                case ViewState.StartingSoon:
                    _startingSoon.SetActive(true);
                    SetActiveItems(false);
                    _loading.SetActive(false);
                    _rewardPoolText.text = string.Empty;
                    break;
                case ViewState.Ranking:
                    _loading.SetActive(false);
                    _startingSoon.SetActive(false);
                    break;
            }
        }

        private void OnScreenOrientationChanged(ScreenOrientation newOrientation)
        {
            // Portrait orientations are ignored. Landscape marks the widget for destruction,
            // detaches the HUD, orientation and notification handlers, and hides it.
            if (newOrientation == ScreenOrientation.LandscapeLeft ||
                newOrientation == ScreenOrientation.LandscapeRight)
            {
                _autoDestroy = true;

                _hudController.ShowRequested -= ShowTab;
                _hudController.HideRequested -= HideAll;
                _orientationService.ScreenOrientationChanged -= OnScreenOrientationChanged;
                _notificationView.NotificationShown -= ShowNotificationIfWidgetVisible;
                _notificationView.NotificationAdded -= ShowNotificationIfWidgetVisible;

                HideAll();
            }
        }

        private void ShowTab()
        {
            if (!Hidden)
            {
                _animator.SetTrigger(_showTabTrigger);
                _notificationView.ShowNotification();
            }
        }

        private void HideAll()
        {
            if (!Hidden)
            {
                _animator.SetTrigger(_hideAllTrigger);
                _interval?.Dispose();
            }
        }

        private void AutoDestroyIfNeeded(AnimatorStateInfo info)
        {
            if (_autoDestroy)
            {
                _animator.GetBehaviour<NotifyOnEnterState>().StateEntered -= AutoDestroyIfNeeded;
                // Destroys the parent object rather than this component, so the whole widget goes
                // and OnDestroy then disposes the presenters.
                Destroy(transform.parent.gameObject);
            }
        }

        private void ShowNotificationIfWidgetVisible()
        {
            if (_hudController.IsVisible && !Hidden)
            {
                _notificationView.ShowNotification();
            }
        }
        #endregion

        #region OnDestroy
        private void OnDestroy()
        {
            // Disposing the presenters removes their service and navigation handlers, which would
            // otherwise outlive this view.
            _presenter.Dispose();
            _widgetPresenter.Dispose();

            _hudController.ShowRequested -= ShowTab;
            _hudController.HideRequested -= HideAll;
            _orientationService.ScreenOrientationChanged -= OnScreenOrientationChanged;
            _interval?.Dispose();
        }
        #endregion
    }
}

/*
 * Runs a tabbed popup for a ranked competition, with ranks, rewards, results and help tabs.
 * Injection hooks each infinite list to its item binder; Start then hides the panels, fills in the
 * help rewards, registers with the presenter and opens the popup. After that the presenter pushes
 * data through the IWinnersRushView methods, and each State assignment switches between the
 * loading, starting-soon and ranking panels. The open tab exists only as an Animator integer,
 * which tab clicks and results updates both read. Collecting a result locks the collect buttons,
 * scrolling and the close button until the collect succeeds or fails.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Logger;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.Modules.Hud;
using TMPro;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushPopupView : PopupScreenView, IWinnersRushView
    {
        /// <summary>
        /// These numbers are what the Animator integer holds: OnTabClick casts the button's int to
        /// Tab, and UpdateResultsInfo compares the Animator value with (int)Tab.Results.
        /// </summary>
        private enum Tab
        {
            Ranks = 0,
            Rewards = 1,
            Results = 2,
            Help = 3
        }

        [SerializeField] private TimerView _timer;
        [SerializeField] private TMP_Text _rewardTotal;
        [SerializeField] private InfiniteListView _ranksList;
        [SerializeField] private InfiniteListView _rewardsList;
        [SerializeField] private InfiniteListView _resultsList;
        [SerializeField] private TrophyView _trophyView;
        [SerializeField] private Transform _rewardsContainer;
        [SerializeField] private Transform _resultsContainer;
        /// <summary>
        /// Used with two arguments: the tier label, such as "GOLD+", and the formatted reward pool.
        /// </summary>
        [SerializeField] private string _rewardsTextFormat;
        [SerializeField] private GameObject _loading;
        [SerializeField] private GameObject _startingSoon;
        [SerializeField] private GameObject _pendingResults;
        [SerializeField] private GameObject _resultsNotificationIcon;
        [SerializeField] private string _stateTriggerName;
        [SerializeField] private string _resultsHudSetupScreenId;
        [SerializeField] private string _updateResultsErrorTitle;
        [SerializeField] private string _updateResultsErrorMessage;
        [SerializeField] private string _collectResultErrorTitle;
        [SerializeField] private string _collectResultErrorMessage;

        [Header("Help Start Rewards")]
        [SerializeField] private TMP_Text _platinumStartReward;
        [SerializeField] private TMP_Text _goldPlusStartReward;
        [SerializeField] private TMP_Text _goldStartReward;
        [SerializeField] private TMP_Text _silverPlusStartReward;
        [SerializeField] private TMP_Text _silverStartReward;
        [SerializeField] private TMP_Text _bronzePlusStartReward;
        [SerializeField] private TMP_Text _bronzeStartReward;

        private Presenter<IWinnersRushView> _presenter;
        private IHudController _hudController;
        private IUserModel _userModel;
        private IWinnersRushService _winnersRushService;
        private bool _showDivider;
        /// <summary>
        /// The row that gets a divider, chosen in UpdateUsersInfo and matched by UserId in
        /// SetRankItem; null means no row gets one.
        /// </summary>
        private RankedUserDataModel _dividerUser;
        private IPopupService _popupService;
        private ViewState _state;
        /// <summary>
        /// Kept so SetTier can rebuild the pool text without getting a new pool value.
        /// </summary>
        private long _rewardPool;

        public ViewState State
        {
            get => _state;
            // Every assignment reapplies the panel visibility, even when the value has not
            // changed.
            set
            {
                _state = value;
                OnStateUpdated(_state);
            }
        }

        /// <summary>
        /// Runs at injection, before Start. The three OnSetItem subscriptions made here are removed
        /// again in OnDestroy.
        /// </summary>
        [Inject]
        private void Init(Presenter<IWinnersRushView> presenter, IHudController hudController, IUserModel userModel,
            IWinnersRushService winnersRushService, IPopupService popupService)
        {
            _presenter = presenter;
            _hudController = hudController;
            _userModel = userModel;
            _winnersRushService = winnersRushService;
            _popupService = popupService;

            _ranksList.gameObject.SetActive(true);
            _rewardsList.gameObject.SetActive(true);
            _resultsList.gameObject.SetActive(true);

            _ranksList.OnSetItem += SetRankItem;
            _rewardsList.OnSetItem += SetRewardItem;
            _resultsList.OnSetItem += SetResultItem;
        }

        private void Start()
        {
            HideNotificationIcons();
            _rewardsContainer.gameObject.SetActive(false);
            _resultsContainer.gameObject.SetActive(false);
            // The pending-results placeholder stays visible until UpdateResultsInfo receives a
            // non-empty list.
            _pendingResults.SetActive(true);
            _trophyView.Hide();

            // With no configuration, null is passed and the help texts are left unchanged.
            SetStartRewards(_winnersRushService.WinnersRushConfiguration?.StartRewards);

            // RegisterView sets State and may push cached data at once, so the panels have to be
            // set up before this call.
            _presenter.RegisterView(this);
            OpenPopup();
            // Reports "ranks" as the first screen shown, since the popup opens on that tab.
            _winnersRushService.SendDisplayedAnalyticSignal(Tab.Ranks.ToString().ToLower(), _timer.MsLeft);
        }

        /// <summary>
        /// Picks the divider as the first user whose next row either skips a position or has a zero
        /// score. Positions 1, 2, 3, 7 with all scores above zero put the divider on position 3.
        /// Positions 1, 2, 3 where position 3 scores 0 put it on position 2. With fewer than two
        /// users the loop does not run and no divider is shown.
        /// </summary>
        public void UpdateUsersInfo(List<RankedUserDataModel> users)
        {
            // Cleared first so a divider from an earlier update does not carry over when no gap is
            // found.
            _dividerUser = null;

            for (int i = 0; i < users.Count - 1; i++)
            {
                if (users[i].Position + 1 != users[i + 1].Position || users[i + 1].Score == 0)
                {
                    _dividerUser = users[i];
                    break;
                }
            }

            _ranksList.UpdateItems(users);
        }

        public void UpdateRewardsInfo(List<RewardInfoDataModel> rewards)
        {
            _rewardsList.UpdateItems(rewards);
        }

        public void UpdateResultsInfo(List<IResultDataModel> results, bool showIcon)
        {
            // The presenter passes null when fetching results fails; the dialog is shown and the
            // current list is left as it is.
            if (results == null)
            {
                _popupService.ShowMessageDialog(_updateResultsErrorTitle, _updateResultsErrorMessage);
                return;
            }

            _pendingResults.SetActive(results.Count == 0);
            _resultsList.UpdateItems(results);

            // If the results tab is already open, the results count as seen right away; otherwise
            // the notification icon appears only when the caller reports them as new.
            if (Animator.GetInteger(_stateTriggerName) == (int)Tab.Results)
            {
                _winnersRushService.ResultsShown();
            }
            else if (showIcon)
            {
                _resultsNotificationIcon.SetActive(true);
            }
        }

        public void SetTier(TrophyTier tier, bool plus)
        {
            // The label is read back from _trophyView after Set, so the text shows the tier that
            // was just applied.
            _trophyView.Set(tier, plus);
            // Fills the format like the pool text, which joins tier and plus into the first
            // argument and puts the last known pool in coins in the second.
            _rewardTotal.text = string.Format(_rewardsTextFormat,
                _trophyView.TrophyTier.ToString().ToUpper() + (_trophyView.HasPlus ? "+" : ""),
                _rewardPool.FormatCoins(CoinFormat.Extended));
        }

        /// <summary>
        /// Stores the pool and rebuilds the text with the current trophy tier. The presenter calls
        /// this before setting State, so Loading and StartingSoon still hide the total afterwards.
        /// </summary>
        public void SetRewardPool(long newValue)
        {
            _rewardPool = newValue;
            _rewardTotal.text = string.Format(_rewardsTextFormat,
                _trophyView.TrophyTier.ToString().ToUpper() + (_trophyView.HasPlus ? "+" : ""),
                newValue.FormatCoins(CoinFormat.Extended));
            _rewardTotal.gameObject.SetActive(true);
        }

        public void SetCountdown(long msLeft)
        {
            _timer.UpdateValues(0, msLeft, 0);
        }

        /// <summary>
        /// The closed analytics signal is sent later, from OnDestroy.
        /// </summary>
        public void OnCloseClick()
        {
            _winnersRushService.TriggerPopupClosedEvent();
            _hudController.Show();
            StartClosePopup();
        }

        /// <summary>
        /// Clicking the tab that is already open does nothing and sends no signals. Otherwise the
        /// changed signal goes out first, then the Animator switches tab, then the new tab name is
        /// reported. Opening Results marks the results as seen, which hides the icon through the
        /// presenter's OnResultsShown subscription.
        /// </summary>
        public void OnTabClick(int tab)
        {
            var tabEnum = (Tab) tab;
            RalteroLog.LeaveBreadcrumbTrail($"Tab: {tabEnum}");
            if (Animator.GetInteger(_stateTriggerName) != tab)
            {
                _winnersRushService.SendScreenChangedSignal(_timer.MsLeft);
                Animator.SetInteger(_stateTriggerName, tab);
                _winnersRushService.SendScreenShownSignal(tabEnum.ToString().ToLower(), _timer.MsLeft);
                if (tabEnum == Tab.Results)
                {
                    _winnersRushService.ResultsShown();
                }
            }
        }

        /// <summary>
        /// Also subscribed by the presenter to the service's OnResultsShown event.
        /// </summary>
        public void HideNotificationIcons()
        {
            _resultsNotificationIcon.SetActive(false);
        }

        /// <summary>
        /// Binds a rank row. The divider shows when the UserId matches _dividerUser, and the
        /// current user's row is highlighted. The icon is Up for positions within
        /// TierUpPositionLimit with a score above zero, Down for positions at or past
        /// TierDownPositionLimit, and None otherwise or with no configuration. With limits 3 and
        /// 20, position 2 with score 0 is not Up and is below 20, so it gets None.
        /// </summary>
        private void SetRankItem(GameObject item, object itemInfoObject)
        {
            var itemInfo = (RankedUserDataModel) itemInfoObject;
            bool showDivider = itemInfo.UserId == _dividerUser?.UserId;
            bool highlight = itemInfo.UserId == _userModel.User.Id;
            RankIcon rankIcon = RankIcon.None;
            if (_winnersRushService.WinnersRushConfiguration != null)
            {
                if (itemInfo.Position <= _winnersRushService.WinnersRushConfiguration.TierUpPositionLimit && itemInfo.Score > 0)
                {
                    rankIcon = RankIcon.Up;
                }
                else if (itemInfo.Position >= _winnersRushService.WinnersRushConfiguration.TierDownPositionLimit)
                {
                    rankIcon = RankIcon.Down;
                }
            }

            item.GetComponent<RankItemView>()
                .SetInfo(showDivider, highlight, itemInfo.Position, itemInfo.ProfileImage, itemInfo.Nickname,
                    itemInfo.Score, rankIcon);
        }

        private void SetRewardItem(GameObject item, object itemInfoObject)
        {
            var itemInfo = (RewardInfoDataModel) itemInfoObject;
            item.GetComponent<RewardItemView>()
                .SetInfo(itemInfo.RankFrom, itemInfo.RankTo, itemInfo.ChipReward, itemInfo.MedallionReward);
        }

        /// <summary>
        /// Hands the item view two callbacks. The first runs when collect is clicked: it locks the
        /// UI and asks the service to collect, then either switches the HUD to the results screen
        /// and plays the token effect, or shows an error and unlocks. The second receives the
        /// collected result: it hides the HUD and restores its previous screen, removes the result,
        /// rebinds the list and unlocks.
        /// </summary>
        private void SetResultItem(GameObject item, object itemInfoObject)
        {
            var itemInfo = (IResultDataModel)itemInfoObject;
            var itemView = item.GetComponent<ResultItemView>();

            itemView.SetInfo(itemInfo, () =>
            {
                RalteroLog.LeaveBreadcrumbTrail("AssignedId: " + itemInfo.AssignedId);
                CollectionStateView(true);
                _winnersRushService.CollectResult(itemInfo.AssignedId,
                    () =>
                    {
                        _hudController.SetScreen(_resultsHudSetupScreenId);
                        _hudController.Show();
                        itemView.TriggerTokensFx();
                    },
                    () =>
                    {
                        _popupService.ShowMessageDialog(_collectResultErrorTitle, _collectResultErrorMessage);
                        CollectionStateView(false);
                    }
                );
            }, (IResultDataModel collectedResult) =>
            {
                _hudController.Hide();
                _hudController.SetPreviousScreen();
                // This changes the service's CurrentResults list in place, and the presenter
                // passes that same list in later updates.
                _winnersRushService.CurrentResults
                    .Remove(collectedResult);
                UpdateResultsInfo(_winnersRushService.CurrentResults, false);
                CollectionStateView(false);
            });
        }

        private void SetCollectButtonsInteractive(bool active)
        {
            foreach (var item in _resultsList.Items)
            {
                item.GetComponent<ResultItemView>().SetCollectButtonInteraction(active);
            }
        }

        /// <summary>
        /// true means a collect is in progress: collect buttons, list scrolling and the close
        /// button are all disabled; false turns them all back on.
        /// </summary>
        private void CollectionStateView(bool active)
        {
            SetCollectButtonsInteractive(!active);
            _resultsList.SetScroll(!active);
            CloseButton.interactable = !active;
        }

        private void OnStateUpdated(ViewState _newState)
        {
            // The results list is never toggled here, and ViewState values without a case leave
            // the panels as they are.
            switch (_newState)
            {
                case ViewState.Loading:
                    _loading.SetActive(true);
                    _startingSoon.SetActive(false);
                    _rewardTotal.gameObject.SetActive(false);
                    _ranksList.gameObject.SetActive(false);
                    _rewardsList.gameObject.SetActive(false);
                    break;
                case ViewState.StartingSoon:
                    _startingSoon.SetActive(true);
                    _loading.SetActive(false);
                    _rewardTotal.gameObject.SetActive(false);
                    _ranksList.gameObject.SetActive(false);
                    _rewardsList.gameObject.SetActive(false);
                    break;
                case ViewState.Ranking:
                    _loading.SetActive(false);
                    _startingSoon.SetActive(false);
                    _rewardTotal.gameObject.SetActive(true);
                    _ranksList.gameObject.SetActive(true);
                    _rewardsList.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Keys are lower-case tier names, with "+" added for plus tiers, such as "gold+"; platinum
        /// has no plus key. A missing key makes the Dictionary indexer throw. N0 uses the current
        /// culture's group separators and drops decimals, so 1500000 can show as "1,500,000".
        /// </summary>
        private void SetStartRewards(Dictionary<string, object> values)
        {
            var platinum = TrophyTier.Platinum.ToString().ToLower();
            var gold = TrophyTier.Gold.ToString().ToLower();
            var silver = TrophyTier.Silver.ToString().ToLower();
            var bronze = TrophyTier.Bronze.ToString().ToLower();
            if (values != null)
            {
                _platinumStartReward.text = string.Format("{0:N0}", values[platinum]);
                _goldPlusStartReward.text = string.Format("{0:N0}", values[gold + "+"]);
                _goldStartReward.text = string.Format("{0:N0}", values[gold]);
                _silverPlusStartReward.text = string.Format("{0:N0}", values[silver + "+"]);
                _silverStartReward.text = string.Format("{0:N0}", values[silver]);
                _bronzePlusStartReward.text = string.Format("{0:N0}", values[bronze + "+"]);
                _bronzeStartReward.text = string.Format("{0:N0}", values[bronze]);
            }
        }

        protected override void OnDestroy()
        {
            // Disposing the presenter removes its subscriptions to service events; the list
            // handlers are unsubscribed after that.
            base.OnDestroy();

            _winnersRushService.SendClosedSignal(_timer.MsLeft);
            RalteroLog.EndUserFlow(WinnersRushCrashAnalytics.WINNERS_RUSH);

            _presenter.Dispose();

            _ranksList.OnSetItem -= SetRankItem;
            _rewardsList.OnSetItem -= SetRewardItem;
            _resultsList.OnSetItem -= SetResultItem;
        }
    }
}

/*
 * Connects the competition service to the view. Registering puts the view into Loading, pushes any
 * cached data, subscribes to the data-update and results-shown events, and starts periodic
 * fetching. Each update refreshes the countdown, ranks, rewards, tier, pool, state and results,
 * and Dispose removes both subscriptions.
 */
using Frame.Authentication;
using System.Linq;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushPresenter : Presenter<IWinnersRushView>
    {
        private IWinnersRushService _winnersRushService;
        private IUserModel _userModel;

        public WinnersRushPresenter(IWinnersRushService winnersRushService, IUserModel userModel)
        {
            _winnersRushService = winnersRushService;
            _userModel = userModel;
        }

        public override void RegisterView(IWinnersRushView view)
        {
            base.RegisterView(view);

            // Set before the cached data is pushed, so that data can switch the view straight to
            // Ranking or StartingSoon.
            view.State = ViewState.Loading;

            if (_winnersRushService.LastFetchedData != null)
            {
                UpdateView(_winnersRushService.LastFetchedData);
            }

            _winnersRushService.OnDataUpdate += UpdateView;
            _winnersRushService.OnResultsShown += view.HideNotificationIcons;

            _winnersRushService.StartFetchInterval();
        }

        private void UpdateView(IWinnersRushDataModel data)
        {
            // Milliseconds until the end; 90 seconds left gives 90000.
            view.SetCountdown((long) (_winnersRushService.EndTime - _winnersRushService.CurrentTime).TotalMilliseconds);
            // Keeps users with a score above zero, plus the current user even when their score is
            // zero.
            view.UpdateUsersInfo(data.RankedUsers.Where(user => user.Score > 0 || user.UserId == _userModel.User.Id)
                .ToList());
            view.UpdateRewardsInfo(data.Rewards);
            view.SetTier(data.TrophyTier, data.TrophyPlus);
            view.SetRewardPool(data.TotalRewards);
            view.State = data.Status == WinnersRushStatus.Started
                ? ViewState.Ranking
                : ViewState.StartingSoon;

            // Fetches results when some are pending and rewards are not being sent; on failure it
            // passes null so the view shows an error. Otherwise it reuses the cached
            // CurrentResults.
            if (data.ResultsPending && data.Status != WinnersRushStatus.SendingRewards)
            {
                _winnersRushService.GetResults(results =>
                        view.UpdateResultsInfo(results, _winnersRushService.AreTheLastResultsNew),
                    () => { view.UpdateResultsInfo(null, false); });
            }
            else
            {
                view.UpdateResultsInfo(_winnersRushService.CurrentResults,
                    _winnersRushService.AreTheLastResultsNew);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            _winnersRushService.OnDataUpdate -= UpdateView;
            _winnersRushService.OnResultsShown -= view.HideNotificationIcons;
        }
    }
}

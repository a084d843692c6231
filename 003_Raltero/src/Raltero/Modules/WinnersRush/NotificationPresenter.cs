/*
 * Turns Winners Rush data changes and a one-second countdown into queued view notifications. Each
 * data update checks for a reward pool milestone, a new first-place user and a tier upgrade; the
 * timer checks for fixed ending-soon marks. Each detector keeps its last seen value and reports
 * only a change from it, with -1 or an empty id meaning nothing is seen yet, so the first
 * observation only sets a baseline. The trophy tier is persisted in PlayerPrefs so upgrades are
 * detected across sessions. Dispose removes the data subscription and stops the timer.
 */
using Frame.Logger;
using UnityEngine;
using UniRx;
using System;

namespace Raltero.Modules.WinnersRush
{
	public class NotificationPresenter : Presenter<NotificationView>
	{
		private const int SecsInHours = 60 * 60;
		private const int MinsInHours = 60;
		private const string TierKey = "WinnersRushTier";
		private const string PlusKey = "WinnersRushPlus";

		private IWinnersRushService _winnersRushService;

		private IDisposable _interval;

		private TrophyTier _trophyTier;
		private bool _trophyPlus;
		
		private long _lastSecondsRemaining = -1;
		/// <summary>
		/// Ending-soon marks in seconds: 10 minutes, 30 minutes, 1 hour and 2 hours.
		/// </summary>
		private long[] _endingSoonTriggerTime = new long[] { 10 * 60, 30 * 60, 1 * SecsInHours, 2 * SecsInHours };

		private long _lastTotalRewards = -1;
		private long _rewardsThresholdIncrement = 100 * 1000;
		/// <summary>
		/// Initial milestones; higher ones are appended on demand in steps of
		/// _rewardsThresholdIncrement.
		/// </summary>
		private System.Collections.Generic.List<long> _rewardsThresholds = new System.Collections.Generic.List<long>() { 50*1000, 100*1000, 150*1000, 200*1000, 250*1000, 300*1000 };

		private string _lastPlayerId = "";

		public NotificationPresenter(IWinnersRushService winnersRushService)
		{
			_winnersRushService = winnersRushService;
		}

		public override void RegisterView(NotificationView view)
		{
			base.RegisterView(view);
			// Loaded before subscribing so the first update is compared with the stored tier.
			LoadTier();
			_winnersRushService.OnDataUpdate += OnDataUpdated;
			_interval = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(x =>
			{
				DetectEndSoon();
			});
		}

		private void OnDataUpdated(IWinnersRushDataModel data)
		{
			DetectRewardsUpdate();
			DetectNewLeader(data.RankedUsers);
			DetectNewStatus(data);
		}

		private void DetectEndSoon()
		{
			// The countdown check runs unless the service is active with fetched data whose status
			// is something other than Started.
			if (_winnersRushService.IsActive && _winnersRushService.LastFetchedData != null && _winnersRushService.LastFetchedData.Status != WinnersRushStatus.Started)
			{
				return;
			}
			
			long secondsRemaining = (long) ((_winnersRushService.EndTime - _winnersRushService.CurrentTime).TotalSeconds);

			// Fires only on the tick where remaining seconds equal a mark exactly, and not again
			// while that value repeats.
			if (_lastSecondsRemaining != -1 && secondsRemaining != -1 &&
			    _lastSecondsRemaining != secondsRemaining)
			{
				for (int i = 0; i < _endingSoonTriggerTime.Length; i++)
				{
					if (secondsRemaining == _endingSoonTriggerTime[i])
					{
						string displayTime = "";
						
						// 7200 s gives "2 hours"; 3600 s gives "1 hour"; the minutes part is 7200
						// % 3600 / 60 = 0, so it is left off.
						if (_endingSoonTriggerTime[i] / SecsInHours > 0)
						{
							displayTime += _endingSoonTriggerTime[i] / SecsInHours;
							displayTime += " hour";
							if (_endingSoonTriggerTime[i] / SecsInHours > 1)
							{
								displayTime += "s";
							}
						}
						if(_endingSoonTriggerTime[i] / SecsInHours > 0 && _endingSoonTriggerTime[i] % SecsInHours / MinsInHours > 0)
						{
							displayTime += " ";
						}
						// 600 s gives 0 hours and 600 % 3600 / 60 = 10, so "10 minutes"; a space
						// is added only when hours and minutes both appear.
						if (_endingSoonTriggerTime[i] % SecsInHours / MinsInHours > 0)
						{
							displayTime += _endingSoonTriggerTime[i] % SecsInHours / MinsInHours;
							displayTime += " minute";
							if (_endingSoonTriggerTime[i] % SecsInHours / MinsInHours > 1)
							{
								displayTime += "s";
							}
						}
						
						view.AddEndingSoonNotification(displayTime);
					}
				}
			}
			
			_lastSecondsRemaining = secondsRemaining;
		}

		/// <summary>
		/// Called with no argument, so the total is read from the last fetched data.
		/// </summary>
		private void DetectRewardsUpdate(long totalRewardsTokenAmount = 0)
		{
			long currentTotalRewards;
			if (totalRewardsTokenAmount == 0)
			{
				currentTotalRewards = _winnersRushService.LastFetchedData.TotalRewards;
			}
			else
			{
				currentTotalRewards = totalRewardsTokenAmount;
			}

			if (_lastTotalRewards != -1 && currentTotalRewards != -1 && currentTotalRewards != _lastTotalRewards)
			{
				// Past the last milestone plus one step, a new milestone is made by rounding down
				// to a step: with 450,000 and last milestone 300,000, 450,000 - 50,000 = 400,000
				// is added.
				if (currentTotalRewards >= (_rewardsThresholds[_rewardsThresholds.Count - 1] + _rewardsThresholdIncrement))
				{
					long nextThreshold = currentTotalRewards - (currentTotalRewards % _rewardsThresholdIncrement);
					_rewardsThresholds.Add(nextThreshold);

					// Keeps at most 20 milestones, dropping the lowest.
					if (_rewardsThresholds.Count > 20)
					{
						_rewardsThresholds.RemoveAt(0);
					}

					// Moves the previous total just below the new milestone so that only it, and
					// not every lower one, is reported in the loop below.
					_lastTotalRewards = nextThreshold - 1;
				}
				// Reports only the first milestone crossed since the last total, because of the
				// break.
				for (int i = 0; i < _rewardsThresholds.Count; i++)
				{
					if (currentTotalRewards >= _rewardsThresholds[i] && _lastTotalRewards < _rewardsThresholds[i])
					{
						string abbreviated;
						// Milestones of ten billion or more are abbreviated; smaller ones are
						// shown with group separators, e.g. "400,000".
						if (_rewardsThresholds[i] >= 10.0e9)
						{
							abbreviated = MathUtil.AbbreviateNumber(_rewardsThresholds[i], 1);
						}
						else
						{
							abbreviated = _rewardsThresholds[i].ToString("N0");
						}
						view.AddRewardPoolNotification(abbreviated);
						break;
					}
				}
			}

			_lastTotalRewards = currentTotalRewards;
		}

		private void DetectNewLeader(System.Collections.Generic.List<RankedUserDataModel> users)
		{
			if (users == null || users.Count == 0)
			{
				return;
			}
			
			// Reports a leader only when a previous leader is known, the first user changed and
			// has a positive score.
			if (!string.IsNullOrEmpty(_lastPlayerId) && !string.IsNullOrEmpty(users[0].UserId) && users[0].UserId != _lastPlayerId && users[0].Score > 0)
			{
				view.AddNewLeaderNotification(users[0].Nickname, users[0].Score);
			}

			_lastPlayerId = users[0].UserId;
		}

		private void DetectNewStatus(IWinnersRushDataModel data)
		{
			// Any change is stored, but only an upgrade is reported: a higher tier, or the same
			// tier gaining plus. Nothing is reported when either tier is Unknown.
			if (_trophyTier != data.TrophyTier || _trophyPlus != data.TrophyPlus)
			{
				if (data.TrophyTier != TrophyTier.Unknown && _trophyTier != TrophyTier.Unknown)
				{
					// Tier comparison relies on the enum's underlying order.
					if (data.TrophyTier > _trophyTier || ((data.TrophyTier == _trophyTier) && data.TrophyPlus && !_trophyPlus))
					{
						view.AddNewStatusNotification(data.TrophyTier, data.TrophyPlus);
					}
				}
				
				_trophyTier = data.TrophyTier;
				_trophyPlus = data.TrophyPlus;
				
				PlayerPrefs.SetString(TierKey, _trophyTier.ToString());
				PlayerPrefs.SetString(PlusKey, _trophyPlus.ToString());
				PlayerPrefs.Save();
			}
		}

		private void LoadTier()
		{
			// Parse results are ignored; on a missing or unreadable value the out parameter gets
			// its default.
			Enum.TryParse(PlayerPrefs.GetString(TierKey), out _trophyTier);
			bool.TryParse(PlayerPrefs.GetString(PlusKey), out _trophyPlus);
		}

		public override void Dispose()
		{
			base.Dispose();
			_winnersRushService.OnDataUpdate -= OnDataUpdated;
			_interval.Dispose();
		}
	}
}

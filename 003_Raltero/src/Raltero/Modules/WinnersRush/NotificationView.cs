/*
 * Displays Winners Rush notifications one at a time from a queue. The Add methods each build a
 * three-line Notification from serialized text pieces plus a runtime value, enqueue it and raise
 * NotificationAdded. They do not start display: ShowNotification must be called, and it does
 * nothing while one is already showing. When the animator enters the watched state, the flag
 * clears and NotificationShown is raised, so the next one can be shown. The view registers itself
 * with its injected presenter and disposes it on destroy.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using Raltero.Modules.ProductPurchase;
using Frame.Animation;
using Zenject;

namespace Raltero.Modules.WinnersRush
{
	public class Notification
	{
		public string Text1;
		public string Text2;
		public string Text3;
		/// <summary>
		/// Only reward pool notifications turn the chip on.
		/// </summary>
		public bool ChipVisible;
	}
	
	public class NotificationView : MonoBehaviour
	{
		public event Action NotificationShown;
		public event Action NotificationAdded;

		private readonly Queue<Notification> _notifications = new Queue<Notification>();
		
		[SerializeField] private Animator _animator;
		
		[SerializeField] private TMP_Text _text1;
		[SerializeField] private TMP_Text _text2;
		[SerializeField] private TMP_Text _text3;
		[SerializeField] private GameObject _chip;
		[SerializeField] private string _showNotificationState;

		[Header("Texts")]
		[SerializeField] private string _newLeader;
		[SerializeField] private string _newLeaderUnits;
		[SerializeField] private string _endingSoon;
		[SerializeField] private string _endingSoonPart2;
		[SerializeField] private string _rewardPool;
		[SerializeField] private string _rewardPoolPart2;
		[SerializeField] private string _newStatus;
		[SerializeField] private string _newStatusPart2;
		[SerializeField] private string _collect;
		[SerializeField] private string _collectPart2;
		[SerializeField] private string _collectPart3;
		
		private bool _showingNotification;
		
		Presenter<NotificationView> _presenter;
		
		[Inject]
		private void Init(Presenter<NotificationView> presenter)
		{
			_presenter = presenter;
			// Registration starts the presenter's subscriptions, so the view must be fully set up
			// by injection first.
			_presenter.RegisterView(this);
		}
		
		public void ShowNotification()
		{
			// Also returns on an empty queue, so calling it at any time is harmless.
			if (_notifications.Count <= 0 || _showingNotification)
			{
				return;
			}

			Notification notification = _notifications.Dequeue();
			
			_text1.text = notification.Text1;
			_text2.text = notification.Text2;
			_text3.text = notification.Text3;
			_chip.SetActive(notification.ChipVisible);
			_showingNotification = true;
			
			// Subscribed before Play so the state entry that ends this notification is not missed.
			_animator.GetBehaviour<NotifyOnEnterState>().StateEntered += OnAnimCompletes;
			_animator.Play(_showNotificationState);
		}

		private void OnAnimCompletes(AnimatorStateInfo a)
		{
			_showingNotification = false;
			NotificationShown?.Invoke();
		    // Unsubscribed each time so the handler does not stack across notifications.
		    _animator.GetBehaviour<NotifyOnEnterState>().StateEntered -= OnAnimCompletes;
		}

		public void AddNewLeaderNotification(string leader, long points)
		{
			_notifications.Enqueue(new Notification()
			{
				Text1 = _newLeader,
				Text2 = leader,
				Text3 = $"{points:N0} {_newLeaderUnits}",
				ChipVisible = false
			});
			
			NotificationAdded?.Invoke();
		}
		
		public void AddEndingSoonNotification(string displayTime)
		{
			_notifications.Enqueue(new Notification()
			{
				Text1 = _endingSoon,
				Text2 = _endingSoonPart2,
				Text3 = displayTime,
				ChipVisible = false
			});
			
			NotificationAdded?.Invoke();
		}
		
		public void AddRewardPoolNotification(string rewardsAmountText)
		{
			_notifications.Enqueue(new Notification()
			{
				Text1 = _rewardPool,
				Text2 = _rewardPoolPart2,
				Text3 = rewardsAmountText,
				ChipVisible = true
			});
			
			NotificationAdded?.Invoke();
		}
		
		public void AddNewStatusNotification(TrophyTier trophyTier, bool plus)
		{
			_notifications.Enqueue(new Notification()
			{
				Text1 = _newStatus,
				Text2 = _newStatusPart2,
				Text3 = trophyTier.ToString().ToUpper() + (plus ? "+" : ""),
				ChipVisible = false
			});
			
			NotificationAdded?.Invoke();
		}
		
		public void AddCollectNotification()
		{
			_notifications.Enqueue(new Notification()
			{
				Text1 = _collect,
				Text2 = _collectPart2,
				Text3 = _collectPart3,
				ChipVisible = false
			});
			
			NotificationAdded?.Invoke();
		}

		void OnDestroy()
		{
			// The view owns its presenter's lifetime, ending its timer and data subscription here.
			_presenter.Dispose();
		}
	}
}

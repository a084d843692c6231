/*
 * Queues analytics events and posts them to the Seam analytics client one at a time, oldest first.
 * ProcessAnalyticSignal stamps each signal with a new GUID, the local time, the session token when
 * it is valid, the device id and the app version, then starts sending if idle. SendNext posts the
 * queue head and removes it only in the first result handler. The second handler starts a
 * five-second UniRx timer that posts the same head again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Device;
using Frame.Networking;
using Seam.SDK;
using Seam.SDK.analytics;
using Seam.SDK.analytics.Model;
using Seam.SDK.analytics.Result;
using Seam.SDK.Core;
using UnityEngine;
using UniRx;
using Object = System.Object;

namespace Frame.Analytics
{
	public class SeamAnalyticsService : IAnalyticsService
	{
		private readonly IAuthenticationService _userService;
		private readonly INetworkDevicesService _devicesService;
		private SeamAnalytics _analyticsService;
		private Queue<AnalyticEventRequestModelV1> _pending;
		/// <summary>
		/// True while a post or a scheduled retry is outstanding. New signals only enqueue during
		/// that time, so at most one post runs at once.
		/// </summary>
		private bool _sending;
		/// <summary>
		/// A non-null value means a retry timer is pending, and RetryDelayed checks this so timers
		/// never stack.
		/// </summary>
		private IDisposable _delayedCall;

		public SeamAnalyticsService(SeamEnvironment environment, SeamOptions options, IAuthenticationService userService, INetworkDevicesService devicesService)
		{
			_userService = userService;
			_devicesService = devicesService;
			_pending = new Queue<AnalyticEventRequestModelV1>();

			_analyticsService = SeamAnalyticsClient.Builder().Build(
			                                    environment.region,
			                                    environment.stage,
			                                    environment.endPoint,
			                                    environment.appId,
			                                    environment.appSecret,
			                                    environment.userSecret,
			                                    options
			                                    );

		}

		public void ProcessAnalyticSignal(AnalyticSignal signal)
		{
			_pending.Enqueue(new AnalyticEventRequestModelV1
			{
				eventGroup = signal.EventGroup,
				eventCode = signal.EventCode,
				eventSubCode = signal.EventSubcode,
				uuid = Guid.NewGuid().ToString(),
				timestamp = DateTime.Now,
				sessionToken = _userService.CurrentSession.IsValid ? _userService.CurrentSession.SessionToken : null,
				deviceId = _devicesService.DeviceId,
				appVersion = Application.version,
				eventAttributes = signal.Data
			});

			// Events queued before Registered becomes true stay queued until a later signal
			// arrives while the device is registered.
			if (!_sending && _devicesService.Registered)
			{
				SendNext();
			}
		}

		private void SendNext()
		{
			_sending = false;
			// Nulling the handle is needed because RetryDelayed schedules only when it is null.
			// Without it, no later failure could schedule another retry.
			_delayedCall?.Dispose();
			_delayedCall = null;

			if (_pending.Count == 0) return;

			_sending = true;
			_analyticsService.postAnalyticEventHandler(_pending.Peek(), (result) =>
			{
				SEAMTools.ProcessResult(result,
				                        () =>
				                        {
					                        _pending.Dequeue();
					                        SendNext();
				                        },
				                        () => //Wait and retry in 5s
				                        {
					                        RetryDelayed();
				                        },
				                        true);
			});
		}

		private void RetryDelayed()
		{
			if (_delayedCall == null)
			{
				_delayedCall = Observable.Timer(DateTimeOffset.Now.AddMilliseconds(5000)).Subscribe(_ =>
				{
					SendNext();
				});
			}
		}
	}
}

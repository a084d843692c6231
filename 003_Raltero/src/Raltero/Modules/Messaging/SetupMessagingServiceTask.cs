using Frame.Orchestration;
using Zenject;
using Frame.Authentication;
using UnityEngine;
using Frame.Logger;
using Raltero.Modules.Messaging.Swrve;
using Raltero.Modules.Internet;

namespace Raltero.Modules.Messaging
{
	/// <summary>
	/// Task of the startup scene in charge of setting up the Messaging service for GCR.
	/// </summary>
	public partial class SetupMessagingServiceTask : TimedAbstractTask, IAbortable
	{
		private IMessagingService _messagingService;

		private IAuthenticationService _authenticationService;

		private bool _setupStarted;

		private bool _aborted;

		private IAbortable _abortOnFailure;

		/// <summary>
		/// Initializes the class by injecting a reference to the messaging and the authentication service.
		/// </summary>
		/// <param name="messagingService">MessagingService reference.</param>
		/// <param name="authenticationService">AuthenticationService reference.</param>
		/// <param name="abortOnFailure">Task aborted on failure.</param>
		[Inject]
		private void Init(IMessagingService messagingService, IAuthenticationService authenticationService, IAbortable abortOnFailure)
		{
			_messagingService = messagingService;
			_authenticationService = authenticationService;
			_abortOnFailure = abortOnFailure;
		}

		/// <summary>
		/// Execute the synchronization task with the messaging, sets the callbacks to receive the events and start listening to them.
		/// </summary>
		public override void Execute()
		{
			// Without internet the dependent task is aborted and this one never calls
			// base.Execute.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				_abortOnFailure.Abort();
				return;
			}

			base.Execute();
			// Tells Abort that a setup is running on the messaging service and must be cancelled.
			_setupStarted = true;
			_aborted = false;
			_messagingService.SetupCompleted += SetupEnded;
			// Timeout and success both end the task through the same handler.
			_messagingService.SetupTimeOut += SetupEnded;

			RalteroLog.BeginUserFlow(MessagingCrashAnalyticsFlow.MessagingSetup);
			// Throws if there is no current session or user.
			_messagingService.Setup(_authenticationService.CurrentSession.CurrentUser.Id);
		}


		/// <summary>
		/// Cleans the Event callbacks from the messaging service.
		/// </summary>
		private void CleanEvents()
		{
			_messagingService.SetupCompleted -= SetupEnded;
			_messagingService.SetupTimeOut -= SetupEnded;
		}

		/// <summary>
		/// Abort still completes the task even if setup never started.
		/// </summary>
		public void Abort()
		{
			if (_setupStarted)
			{
				_aborted = true;
				_messagingService.AbortSetup();
			}

			Complete();
		}
	}
}

using System;
using Frame.ScreenManagement;

namespace Frame.BadNetwork
{
	/// <summary>
	/// Tells the player a network step failed with the app's retry popup. While WaitAndRetry is on,
	/// closing the popup runs onComplete (the step again); while off, the popup only informs.
	/// </summary>
	public class BadNetworkService : IBadNetworkService
	{
		private readonly IPopupService _popupService;

		public bool WaitAndRetry { get; set; }

		public BadNetworkService(IPopupService popupService)
		{
			_popupService = popupService;
		}

		public void ShowBadNetworkInfo(Action onComplete, string reason = "")
		{
			_popupService.ShowMessageDialog("Oops", "We couldn't connect to our servers, please try again.", "Retry",
				() =>
				{
					if (WaitAndRetry)
					{
						onComplete?.Invoke();
					}
				});
		}
	}
}

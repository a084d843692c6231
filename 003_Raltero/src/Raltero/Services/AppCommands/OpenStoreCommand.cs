/*
 * Opens the in-app shop. Execute fires a ShopTriggeredSignal tagged "deeplink" on the signal bus,
 * then asks the shop service to open, passing StoreOpen as one of its callbacks. StoreOpen runs
 * the signal's completion callback.
 */
using Raltero.Modules.Analytics;
using Raltero.Modules.Shop;
using ModulesTests.Scripts.Mocks;
using Zenject;
using System;
using Frame.Logger;

namespace Raltero.Services.AppCommands
{
	public class OpenStoreSignal
	{
		public readonly Action OnCompletedCallback;

		public OpenStoreSignal(Action onCompletedCallback)
		{
			OnCompletedCallback = onCompletedCallback;
		}
	}

	public class OpenStoreCommand
	{
		private OpenStoreSignal _signal;
		private SignalBus _bus;
		private IShopService _shopService;

		public OpenStoreCommand(IShopService shopService, SignalBus bus)
		{
			_bus = bus;
			_shopService = shopService;
		}

		public void Execute(OpenStoreSignal signal)
		{
            RalteroLog.LeaveBreadcrumbTrail();

            // Stored because the shop service calls StoreOpen later, and StoreOpen needs the
            // callback.
            _signal = signal;

			_bus.Fire(new ShopTriggeredSignal() {Trigger = "deeplink"});
			_shopService.OpenShop("", null, StoreOpen, null);
		}

		private void StoreOpen()
		{
			_signal.OnCompletedCallback?.Invoke();
		}
	}
}

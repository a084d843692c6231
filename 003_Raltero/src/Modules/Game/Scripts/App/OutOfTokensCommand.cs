/*
 * Turns an out-of-tokens signal into a shop visit: Execute first fires a ShopTriggeredSignal, then
 * opens the shop, both tagged with the same out_of_tokens trigger.
 */
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.Shop;
using Zenject;

namespace Modules.Game.Scripts.App
{
    /// <summary>
    /// Built for each OutOfTokensSignal: a spin the balance cannot cover opens the shop.
    /// </summary>
    public class OutOfTokensCommand
    {
        private const string OutOfTokensTrigger = "out_of_tokens";

        private readonly IShopService _shopService;
        private readonly SignalBus _bus;

        public OutOfTokensCommand(IShopService shopService, SignalBus bus)
        {
            _shopService = shopService;
            _bus = bus;
        }

        public void Execute(OutOfTokensSignal signal)
        {
            // Fired before OpenShop, so the trigger is already sent when the shop opens.
            _bus.Fire(new ShopTriggeredSignal() {Trigger = OutOfTokensTrigger});
            _shopService.OpenShop(OutOfTokensTrigger);
        }
    }
}

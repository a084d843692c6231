/*
 * Opens the shop as a modal screen by name, and lets open shop views close through CloseShopEvent.
 */
using Frame.ScreenManagement;
using System;

namespace Raltero.Modules.Shop
{
    public class ShopService : IShopService
    {
        private readonly string _shopPopupName;
        private readonly IPopupService _popupService;

        public ShopService(IPopupService popupService, string shopPopupName)
        {
            _popupService = popupService;
            _shopPopupName = shopPopupName;
        }

        public void OpenShop(string trigger, string popupId = null, Action onShowCallback = null, object paramsObject = null)
        {
            // Raises the close event first, so an already open shop view starts closing before the
            // new one is shown.
            CloseShop();
            // A null paramsObject means the token currency; anything else is used by its string
            // form.
            var currencyType = paramsObject == null ? "token" : paramsObject.ToString();
            NotifyShopTriggered(trigger, popupId, currencyType);
            _popupService.ShowModalScreen(_shopPopupName, true, screenShownCallback: onShowCallback);
        }
        public void CloseShop()
        {
            CloseShopEvent?.Invoke();
        }
        private void NotifyShopTriggered(string lastTrigger, string popupId, string currencyType)
        {
        }
        public event Action CloseShopEvent;
    }
}

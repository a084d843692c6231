/*
 * Declares opening the shop with a trigger and an optional popup id, show callback and parameter
 * object, plus closing with an event.
 */
using System;
using Core.FeatureConfig;

namespace Raltero.Modules.Shop
{
    public interface IShopService
    {
        event Action CloseShopEvent;
        void OpenShop(string trigger, string popupId = null, Action onShowCallback = null, object paramsObject = null);
        void CloseShop();
    }
}

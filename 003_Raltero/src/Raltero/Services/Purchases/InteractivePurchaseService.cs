/*
 * Runs an interactive store purchase through the Frame purchase service, consumes the bought item
 * from inventory by SKU before reporting success, and on failure offers a Retry or Cancel dialog
 * that can restart the whole purchase.
 */
using System;
using Frame.Inventory;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.Common.UI;
using Raltero.Modules.Purchases;
using UnityEngine;

namespace Raltero.Services.Purchases {
    public class InteractivePurchaseService : IInteractivePurchaseService {
        private readonly Frame.Purchases.IInteractivePurchaseService _frameService;
        private readonly Frame.Inventory.IInventoryService _inventoryService;
        private readonly IPopupService _popupService;

        public InteractivePurchaseService(Frame.Purchases.IInteractivePurchaseService frameService, IInventoryService inventoryService, IPopupService popupService) {
            _frameService = frameService;
            _inventoryService = inventoryService;
            _popupService = popupService;
        }

        public void PurchaseItem(BoostProduct product, string title, string message, UnityEngine.GameObject productArt, 
                                               string footNote, string successMessage, Action<string> completeCallback, 
                                               Action<string> failCallback, Action cancelledCallback) {

            // Frame takes the callbacks in the order success, cancel, error, which differs from
            // this method's complete, fail, cancelled order.
            _frameService.PurchaseItem(product, title, message, productArt, footNote, successMessage, 
                                       (transactionId) => { 
                                           // ConsumeItem gets the same callback for both outcomes,
                                           // so completeCallback receives the transaction id
                                           // whether consumption succeeds or fails.
                                           OnPurchaseComplete(product.Sku, () => {
                                                completeCallback?.Invoke(transactionId);
                                           });
                                       }, cancelledCallback,
                                       (error) => {
                                           // failCallback runs before the dialog, so it fires once
                                           // for each failed attempt; Retry restarts with the same
                                           // arguments and Cancel calls cancelledCallback.
                                           failCallback?.Invoke(error);
                                           _popupService.ShowYesNoDialog("Purchase Error", "Your purchase has failed", "Retry", "Cancel",
                                                    () => {
                                                        PurchaseItem(product, title, message, productArt, footNote, successMessage,
                                                            completeCallback, failCallback, cancelledCallback);
                                                    }, cancelledCallback);
                                       });
        }

        private void OnPurchaseComplete(string productSku, Action callback) {
            _inventoryService.ConsumeItem(productSku, callback, callback);
        }
    }
}

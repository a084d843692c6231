/*
 * Declares three ways to buy a store product through a popup: with default button texts, with a
 * custom title, message, art and footnote, or with a named popup and its parameters object.
 */
using System;
using UnityEngine;

namespace Frame.Purchases
{
   public interface IInteractivePurchaseService
   {
      /// <summary>
      /// Completion and error callbacks receive a string, while the cancel callback takes none.
      /// </summary>
      void PurchaseItem(IStoreProduct product, string successMessage, Action<string> completeCallback, Action cancelledCallback, Action<string> errorCallback, string purchaseButtonText = "Purchase", string cancelButtonText = "Cancel", bool showSpinner = true);
      void PurchaseItem(IStoreProduct product, string title, string message, GameObject productArt, string footNote, string successMessage, Action<string> completeCallback, Action cancelledCallback, Action<string> errorCallback, string cancelButtonText = "Cancel", bool showSpinner = true);
      void PurchaseItem(string popupName, InteractivePurchasePopupParams paramsObject, IStoreProduct product, string successMessage, Action<string> completeCallback, Action cancelledCallback, Action<string> errorCallback, bool showSpinner = true);
   }
}

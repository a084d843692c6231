/*
 * Declares an in-app purchase service built on Unity IAP types. It exposes its status and purchase
 * progress as events, a list of pending purchases and the underlying store controller, and Setup
 * takes a separate callback for pending purchases.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Frame.Purchases
{
   public interface IPurchaseService
   {
      PurchaseServiceStatus Status { get; }
      event Action<PurchaseServiceStatus> StatusChanged;
      event Action<PurchaseStatusInfo> PurchaseStatusChanged;
      void PurchaseItem(IStoreProduct product, Action<PurchaseStatusInfo> statusCallback,bool SkipReceiptVerification = false);

      void Setup(Action OnCompletedCallback, Action<PurchaseStatusInfo> DefaultPendingPurchaseCallback);

      List<PurchaseEventArgs> PendingPurchases { get; }
      void CleanPendingPurchases();

      IStoreController StoreController { get; }
   }
}

/*
 * Declares asynchronous store lookups for all products, products in a category, a single SKU and
 * the inventory, plus an order flow with start, finish and cancel steps.
 */
using System;
using System.Collections.Generic;

namespace Frame.Purchases
{
   public interface IStoreService
   {
      void GetStoreProducts(Action<List<IStoreProduct>> callback, Action error);

      void GetStoreProductsByCategoryAsync(string categoryKey, Action<List<IStoreProduct>> callback, Action error);

      #region Order
      /// <summary>
      /// Reports a string to onCompleted. FinishOrderAsync and CancelOrderAsync report success as a
      /// bool, and CancelOrderAsync has no error callback.
      /// </summary>
      void StartOrderAsync(string sku, string currency, bool isVirtual, Action<string> onCompleted, Action onError);

      void FinishOrderAsync(string receipt, string id, string currency, bool isVirtual, Action<bool> onCompleted, Action onError);

      void CancelOrderAsync(string id, Action<bool> onCompleted, string reason);
      #endregion

      void GetProductBySkuAsync(string sku, Action<IStoreProduct> onCompleted, Action<string> onError);

      void GetInventory(Dictionary<string, string> queryParams, Action<List<IStoreProduct>> successCallback, Action errorCallback);
   }
}

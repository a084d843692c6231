/*
 * Fetches a BoostProduct by SKU and reports through success or error callbacks.
 */
using Raltero.Modules.Purchases;

namespace Raltero.Services.NetworkServices {
  public interface INetworkStoreService {
    void GetProductBySkuAsync(string sku, System.Action<BoostProduct> onCompleted, System.Action onError);
  }
}

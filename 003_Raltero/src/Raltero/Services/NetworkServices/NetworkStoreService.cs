/*
 * Fetches a store product by SKU from the Frame store service and hands it on as a BoostProduct;
 * errors reach onError without their detail.
 */
using Frame.Purchases;
using Raltero.Modules.Purchases;
using System;
using Frame.Authentication;

namespace Raltero.Services.NetworkServices {
    public class NetworkStoreService : INetworkStoreService {
        
        private IStoreService _storeService;

        public NetworkStoreService(IStoreService storeService) {
            _storeService = storeService;
        }

        public void GetProductBySkuAsync(string sku, Action<BoostProduct> onCompleted, Action onError) {
            _storeService.GetProductBySkuAsync(sku, (storeProduct) => { 
                // The explicit cast throws InvalidCastException if the product is not a
                // BoostProduct.
                onCompleted?.Invoke((BoostProduct)storeProduct);
            }, (error) => { 
                onError?.Invoke();
            });
        }
    }
}

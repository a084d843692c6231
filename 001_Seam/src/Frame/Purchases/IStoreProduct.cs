/*
 * Describes a sellable product: its SKU, name, price, native ids per store, promotion data and
 * original data.
 */
using System.Collections.Generic;

namespace Frame.Purchases
{
   public interface IStoreProduct
   {
      string Sku { get; }

      string Name { get; }

      ProductPrice Price { get; }

      List<NativeStoreProductId> StoreIds { get; }

      PromoData PromoData { get; }

      BaseOriginalData OriginalData { get; }

      bool HasPromo { get; }
   }
}

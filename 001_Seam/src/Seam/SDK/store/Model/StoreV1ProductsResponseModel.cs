/*
 * Gives a list of product models its own named type.
 */
using System.Collections.Generic;

namespace Seam.SDK.store.Model
{
    public class StoreV1ProductsResponseModel : List<StoreV1ProductModel>
    {
    }
}

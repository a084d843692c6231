/*
 * Gives a list of plain strings its own named type.
 */
using System.Collections.Generic;

namespace Seam.SDK.store.Model
{
    public class StoreV1ProductsSkuModel : List<string>
    {
    }
}

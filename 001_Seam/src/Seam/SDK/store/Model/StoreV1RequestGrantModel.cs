/*
 * Gives a list of per-user grant models its own named type.
 */
using System.Collections.Generic;

namespace Seam.SDK.store.Model
{
    public class StoreV1RequestGrantModel : List<StoreV1UserGrantModel>
    {
    }
}

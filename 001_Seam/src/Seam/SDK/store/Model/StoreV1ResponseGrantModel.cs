/*
 * Names a list of per-user grant response models as one type.
 */
using System.Collections.Generic;

namespace Seam.SDK.store.Model
{
    public class StoreV1ResponseGrantModel : List<StoreV1UserResponseGrantModel>
    {
    }
}

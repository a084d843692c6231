/*
 * Adds nothing to List<KeyValueModel>; both configuration calls deserialize their responses into
 * it.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    public class UserConfigModel : List<KeyValueModel>
    {
    }
}

/*
 * JSON array of key names, parsed from a keys query parameter.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using log4net;

namespace Seam.SDK.featureconfig.Model {
    [JsonSerialization]
    public class KeyListModel : List<string> {
    }
}

/*
 * Client config that adds the list of collection nodes read from the "tileNodes" JSON key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.collection1
{
    public class VBMetaTilePuzzleClientConfig : VBClientConfig
    {
        [JsonProperty("tileNodes")]
        public List<CollectionNode> tileNodes;
    }
}

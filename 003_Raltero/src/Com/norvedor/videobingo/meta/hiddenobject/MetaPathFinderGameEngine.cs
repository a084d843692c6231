/*
 * Holds the list of level nodes deserialized from the "nodes" JSON field of the path-finder
 * metagame engine.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{	
	public class MetaPathFinderGameEngine : VBMetaGameEngine
	{		
		[JsonProperty("nodes")]
        public List<MetagameLevelInfo> nodes;
    };
}

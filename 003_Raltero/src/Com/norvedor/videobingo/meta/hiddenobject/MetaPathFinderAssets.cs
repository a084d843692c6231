/*
 * Holder for the MetaPathFinderAssetReferences component, bound as one shared instance by the
 * binder.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderAssets
	{
		public MetaPathFinderAssetReferences References { get; set; }
	}
}

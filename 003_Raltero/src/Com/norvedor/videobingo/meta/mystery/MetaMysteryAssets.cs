/*
 * Carries the asset reference component that MysteryGameMediator takes from its view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery{
	public class MetaMysteryAssets
	{
		public MetaMysteryAssetReferences References{get;set;}
	}
}
